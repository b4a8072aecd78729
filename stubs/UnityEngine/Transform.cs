// Stand-in for UnityEngine's Transform and RectTransform (the engine is not available here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal List<Transform> children = new List<Transform>();
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        internal override void Cloned() => children = new List<Transform>();

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        /// <summary>
        /// Only a setter here: the value turns straight into a rotation. Unity's localEulerAngles
        /// can also be read.
        /// </summary>
        public Vector3 localEulerAngles { set => lr = Quaternion.Euler(value); }

        static Vector3 Div(Vector3 v, Vector3 s) => new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        public Vector3 TransformPoint(Vector3 p)
        {
            for (var t = this; !(t is null); t = t.parentField) p = t.lp + t.lr * Vector3.Scale(t.ls, p);
            return p;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (!(parentField is null)) p = parentField.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(lr) * (p - lp), ls);
        }

        public Vector3 position
        {
            get => parentField is null ? lp : parentField.TransformPoint(lp);
            set => lp = parentField is null ? value : parentField.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentField is null ? lr : parentField.rotation * lr;
            set => lr = parentField is null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }
        public Vector3 lossyScale => parentField is null ? ls : Vector3.Scale(parentField.lossyScale, ls);

        public Transform parent { get => parentField; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (!(t.parentField is null)) t = t.parentField; return t; } }
        public int childCount => children.Count;
        public int GetChildCount() => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentField)) return;
            if (!(p is null) && p.IsChildOf(this)) { Debug.LogError("Cannot make '" + name + "' a child of itself or of its own child."); return; }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            Unlink();
            parentField = p;
            if (p is null) Host.roots.Add(go); else p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                ls = p is null ? ws : Div(ws, p.lossyScale);
            }
            Host.Refresh(go);
        }
        internal void Unlink() { if (parentField is null) Host.roots.Remove(go); else parentField.children.Remove(this); }

        public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null, true); }
        public bool IsChildOf(Transform p) { for (var t = this; !(t is null); t = t.parentField) if (ReferenceEquals(t, p)) return true; return false; }
        public void SetSiblingIndex(int index)
        {
            if (parentField is null) { Host.roots.Remove(go); Host.roots.Insert(Mathf.Clamp(index, 0, Host.roots.Count), go); }
            else { var l = parentField.children; l.Remove(this); l.Insert(Mathf.Clamp(index, 0, l.Count), this); }
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        // Direct-child names joined by '/'; inactive children included; null when a segment is missing.
        public Transform Find(string path)
        {
            var t = this;
            foreach (var seg in path.Split('/'))
            {
                t = t.children.Find(c => c.go.objName == seg);
                if (t is null) return null;
            }
            return t;
        }

        // Snapshot, so Destroy/reparenting during a foreach is safe.
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // Swaps this plain Transform for a RectTransform with the same place in the tree.
        internal RectTransform ToRect()
        {
            var r = new RectTransform { go = go, parentField = parentField, children = children, lp = lp, lr = lr, ls = ls };
            foreach (var c in children) c.parentField = r;
            if (!(parentField is null)) parentField.children[parentField.children.IndexOf(this)] = r;
            go.comps[go.comps.IndexOf(this)] = r;
            go.tr = r;
            destroyed = true;
            return r;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        /// <summary>
        /// The rect is built from sizeDelta around a centred pivot, and anchors and pivot are
        /// ignored. Unity works the rect out from anchors and pivot as well, so its sizeDelta
        /// equals the rect size only when the anchors meet.
        /// </summary>
        public Rect rect => new Rect(-0.5f * sizeDelta.x, -0.5f * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
