using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The serving line: the flying workers in line and at their end points, and the helper hands.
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
    /// The current world's truck views and worker rows, dropped when the world is built again.
    /// </summary>
    private List<TruckView> viewList = new List<TruckView>();
    private List<WorkerUI> rowList = new List<WorkerUI>();

    private void Awake()
    {
        current = this;
        waiterHandRoot = transform.Find("HandRoot");
    }

    /// <summary>
    /// A truck of the current world: an unlocked truck has its delivery worker, a locked one gets it when it
    /// unlocks.
    /// </summary>
    public void AddTruck(TruckInfo truck, TruckView view, WorkerUI row)
    {
        viewList.Add(view);
        rowList.Add(row);
        truck.unlockAction += () => CreateWorker(truck);
        if (truck.State == UnlockState.Unlock)
        {
            CreateWorker(truck);
        }
    }

    private void CreateWorker(TruckInfo truck)
    {
        WorkerProxy worker = ObjectPool.Instance<WorkerProxy>().Get(transform);
        workerQueue.Add(worker);
        worker.Create(truck);
    }

    /// <summary>
    /// One piece from the factory: the first worker waiting at its start point loads it, and goes up once
    /// full.
    /// </summary>
    public void AddGoods()
    {
        foreach (WorkerProxy worker in workerQueue)
        {
            if (worker.state == WorkerState.IDLE && worker.CheckSpace() > 0)
            {
                worker.AddCapacity(true);
                worker.RefreshHand();
                if (worker.CheckSpace() <= 0)
                {
                    worker.SwitchState(WorkerState.UP);
                }
                return;
            }
        }
    }

    /// <summary>
    /// Drops the world's workers, helper hands, trucks and rows.
    /// </summary>
    public void Clear()
    {
        foreach (WorkerProxy worker in workerQueue.ToArray())
        {
            worker.Recycle();
        }
        foreach (CaptainInfo hand in waiterHandMap.Values)
        {
            Destroy(hand.captain.gameObject);
        }
        waiterHandMap.Clear();
        for (int i = 0; i < viewList.Count; i++)
        {
            viewList[i].Clear();
            rowList[i].Clear();
        }
        viewList.Clear();
        rowList.Clear();
    }

    /// <summary>
    /// A worker leaves the line: its end point is free.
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
    }

    /// <summary>
    /// A waiter leaves the line; nothing keeps waiters by id.
    /// </summary>
    public void UploadData(WaiterProxy target)
    {
    }
}
