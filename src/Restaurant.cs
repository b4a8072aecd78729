using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The current world's restaurant in the scene: the cook and waiter stations (children of "WorkerPos"
/// and "WaiterPos", shown once staffed) and the staff running at them. Staff indices run across
/// worlds: world w's start at w * DGame's WorkerMax (cooks) or WaiterMax (waiters).
/// </summary>
public class Restaurant : MonoBehaviour
{
    private readonly Dictionary<int, WorkerProxy> workerDic = new Dictionary<int, WorkerProxy>();
    private readonly Dictionary<int, WaiterProxy> waiterDic = new Dictionary<int, WaiterProxy>();

    public int worldIndex { get; private set; }

    public RestaurantInfo info { get; private set; }

    public List<Transform> workerPosList { get; } = new List<Transform>();

    public List<Transform> waiterPosList { get; } = new List<Transform>();

    public bool IsOpen
    {
        get { return info.IsUnlock; }
    }

    /// <summary>
    /// No staff has run here yet.
    /// </summary>
    public bool IsNew
    {
        get { return workerDic.Count == 0 && waiterDic.Count == 0; }
    }

    private void Awake()
    {
        worldIndex = GameMgr.Instance.AtWorld;
        info = RestaurantMgr.Instance.GetInfo(worldIndex);
        AddPos(transform.Find("WorkerPos"), workerPosList);
        AddPos(transform.Find("WaiterPos"), waiterPosList);
        // Each waiter station is a free service point until a waiter takes it.
        foreach (Transform pos in waiterPosList)
        {
            ClientMgr.Instance.AddClient(pos.position, pos.position);
        }
    }

    private void AddPos(Transform root, List<Transform> posList)
    {
        foreach (Transform pos in root)
        {
            pos.gameObject.SetActive(false);
            posList.Add(pos);
        }
    }

    /// <summary>
    /// Shows the station of cook index; an index beyond this restaurant's stations shows nothing.
    /// </summary>
    public void SetWorker(int index)
    {
        ShowPos(workerPosList, index - worldIndex * DGame.Instance.Upgrade.WorkerMax);
    }

    public void SetWaiter(int index)
    {
        ShowPos(waiterPosList, index - worldIndex * DGame.Instance.Upgrade.WaiterMax);
    }

    private void ShowPos(List<Transform> posList, int slot)
    {
        if (slot >= 0 && slot < posList.Count)
        {
            posList[slot].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The cook takes its point in the nav graph and goes to work.
    /// </summary>
    public void RunWorker(int index, WorkerProxy worker)
    {
        workerDic[index] = worker;
        WaypointMgr.Instance.AddWaypoint(worker.Target);
        worker.InitData();
    }

    public void RunWaiter(int index, WaiterProxy waiter)
    {
        waiterDic[index] = waiter;
        waiter.InitData();
    }

    /// <summary>
    /// The restaurant opens: its remaining staff go (back) to work.
    /// </summary>
    public void GetWorkerProxy()
    {
        foreach (WorkerProxy worker in workerDic.Values)
        {
            if (worker != null)
            {
                worker.InitData();
            }
        }
        foreach (WaiterProxy waiter in waiterDic.Values)
        {
            if (waiter != null)
            {
                waiter.InitData();
            }
        }
    }
}
