using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A window's open, pop and close effects (its effectCtrl).
/// </summary>
public class UIEffectCtrl
{
    private const float DURATION = 0.2f;

    private readonly List<Tween> tweenList = new List<Tween>();

    /// <summary>
    /// Window open: the target grows from the given scale to 1.
    /// </summary>
    public void PlayEffect(UIEffectType type, Transform target, Vector3 scale, bool isOpen)
    {
        target.localScale = scale;
        tweenList.Add(target.DOScale(Vector3.one, DURATION));
    }

    /// <summary>
    /// Pop of one element.
    /// </summary>
    public void GetEffect(GameObject target)
    {
        target.transform.localScale = Vector3.one * 0.8f;
        tweenList.Add(target.transform.DOScale(Vector3.one, DURATION));
    }

    public void ClearEffect()
    {
        for (int i = 0; i < tweenList.Count; i++)
        {
            tweenList[i].Kill();
        }
        tweenList.Clear();
    }

    /// <summary>
    /// Window close: the root shrinks away, gets its scale back and onClosed runs.
    /// </summary>
    public void CheckClose(GameObject root, Action onClosed)
    {
        tweenList.Add(root.transform.DOScale(Vector3.zero, DURATION).OnComplete(() =>
        {
            root.transform.localScale = Vector3.one;
            onClosed();
        }));
    }
}
