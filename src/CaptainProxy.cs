using UnityEngine;

/// <summary>
/// A helper hand ("Middle/DianYuanHand"): it keeps over the worker it helps, at its own height.
/// </summary>
public class CaptainProxy : MonoBehaviour
{
    private WorkerProxy target;

    public void SetData(WorkerProxy target)
    {
        this.target = target;
    }

    private void Update()
    {
        if (target != null)
        {
            Vector3 pos = target.transform.position;
            transform.position = new Vector3(pos.x, transform.position.y, pos.z);
        }
    }
}
