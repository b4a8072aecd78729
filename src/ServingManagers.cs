using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The serving line: the flying workers in line and at their end points, the helper hands, and the
/// goods that recycled carriers hand back.
/// </summary>
public class ServingManagers : MonoBehaviour
{
    public static ServingManagers current;

    /// <summary>
    /// Workers in line, in arrival order; their flight height grows with the line.
    /// </summary>
    public List<WorkerProxy> workerQueue = new List<WorkerProxy>();

    /// <summary>
    /// The worker at each end point.
    /// </summary>
    public Dictionary<int, WorkerProxy> workerMap = new Dictionary<int, WorkerProxy>();

    /// <summary>
    /// Helper hands by the upgrade that owns them, made under waiterHandRoot (child "HandRoot").
    /// </summary>
    public Dictionary<int, CaptainInfo> waiterHandMap = new Dictionary<int, CaptainInfo>();

    public Transform waiterHandRoot;

    /// <summary>
    /// Goods handed back by carriers recycled with a load.
    /// </summary>
    public int backCount { get; private set; }

    private void Awake()
    {
        current = this;
        waiterHandRoot = transform.Find("HandRoot");
    }

    /// <summary>
    /// A worker leaves the line: its end point is free and its load comes back.
    /// </summary>
    public void UploadData(WorkerProxy target)
    {
        foreach (KeyValuePair<int, WorkerProxy> pair in new List<KeyValuePair<int, WorkerProxy>>(workerMap))
        {
            if (pair.Value == target)
            {
                workerMap.Remove(pair.Key);
            }
        }
        backCount += target.curCapacity;
    }

    /// <summary>
    /// A waiter leaves the line: its load comes back.
    /// </summary>
    public void UploadData(WaiterProxy target)
    {
        backCount += target.curCapacity;
    }
}
