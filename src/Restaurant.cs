using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The current world's restaurant in the scene: the cook and waiter stations (children of "WorkerPos"
/// and "WaiterPos", shown once staffed) and the staff running at them. Staff indices run across
/// worlds: world w's start at w * DGame's WorkerMax (cooks) or WaiterMax (waiters).
/// The collections are made in Awake, so a copy of the prefab never shares its prefab's.
/// </summary>
public class Restaurant : MonoBehaviour
{
    /// <summary>
    /// Seconds a cook takes to cook one piece.
    /// </summary>
    private const float COOK_TIME = 3f;

    private float cookTimer;

    private Dictionary<int, WorkerProxy> workerDic;
    private Dictionary<int, WaiterProxy> waiterDic;

    /// <summary>
    /// The scene shows the current world's restaurant.
    /// </summary>
    public int worldIndex
    {
        get { return GameMgr.Instance.AtWorld; }
    }

    public RestaurantInfo info
    {
        get { return RestaurantMgr.Instance.GetInfo(worldIndex); }
    }

    public List<Transform> workerPosList { get; private set; }

    public List<Transform> waiterPosList { get; private set; }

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
        workerDic = new Dictionary<int, WorkerProxy>();
        waiterDic = new Dictionary<int, WaiterProxy>();
        workerPosList = new List<Transform>();
        waiterPosList = new List<Transform>();
        AddPos(transform.Find("WorkerPos"), workerPosList);
        AddPos(transform.Find("WaiterPos"), waiterPosList);
        // Each waiter station is a free service point until a waiter takes it.
        foreach (Transform pos in waiterPosList)
        {
            ClientMgr.Instance.AddClient(pos.position, pos.position);
        }
    }

    /// <summary>
    /// Every COOK_TIME seconds each cook puts a cooked piece on the belt while it has room; waiters take them from there.
    /// </summary>
    private void Update()
    {
        cookTimer += Time.deltaTime;
        if (cookTimer < COOK_TIME)
        {
            return;
        }
        cookTimer = 0;
        foreach (WorkerProxy worker in workerDic.Values)
        {
            if (worker != null && GameMgr.Instance.factoryInfo.CheckSaveMax(true))
            {
                GameMgr.Instance.factoryInfo.AddSaveCapacity(true, worker.transform);
                worker.SetPutMeat();
            }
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
