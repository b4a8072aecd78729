/*
 * Keeps the cooks and waiters of the current world. Their counts are saved per world in
 * PlayerPrefs, and the matching WorkerProxy and WaiterProxy objects are created, bound to
 * restaurant slots and re-initialised as events arrive. Init loads the counts, subscribes to
 * events and places staff in the restaurant; Clear empties the lists and removes the same
 * listeners. The staff of world n start at index n times the per-world maximum, so each count is
 * an offset from that base. Upgrade, unlock and refresh events grow or shrink the lists toward
 * base plus count.
 */
using System.Collections.Generic;
using LorraVia.Bundles.Internal;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 管理员工
/// </summary>
public class WorkerMgr : Singleton<WorkerMgr>
{
    /// <summary>
    /// 员工列表
    /// </summary>
    private List<WorkerProxy> workerList;

    /// <summary>
    /// 服务员列表
    /// </summary>
    private List<WaiterProxy> waiterList;

    /// <summary>
    /// WORKER_COUNT
    /// </summary>
    private const string WORKER_COUNT = "WORKER_COUNT";

    /// <summary>
    /// 员工数量
    /// </summary>
    private int m_workerCount;
    /// <summary>
    /// The setter saves at once under a key that includes the current world, so each world keeps
    /// its own cook count.
    /// </summary>
    public int WorkerCount
    {
        get
        {
            return m_workerCount;
        }

        private set
        {
            m_workerCount = value;
            PlayerPrefs.SetInt(GetKey(WORKER_COUNT), m_workerCount);
        }
    }

    /// <summary>
    /// WAITER_COUNT
    /// </summary>
    private const string WAITER_COUNT = "WAITER_COUNT";

    /// <summary>
    /// 服务员
    /// </summary>
    private int m_waiterCount;
    public int WaiterCount
    {
        get
        {
            return m_waiterCount;
        }

        private set
        {
            m_waiterCount = value;
            PlayerPrefs.SetInt(GetKey(WAITER_COUNT), m_waiterCount);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // The lists are recreated, and the counts load before InitWorker reads them; the setters
        // also save the default of 1 when nothing is stored yet.
        workerList = new List<WorkerProxy>();
        waiterList = new List<WaiterProxy>();

        // 数值
        WorkerCount = PlayerPrefs.GetInt(GetKey(WORKER_COUNT), 1);
        WaiterCount = PlayerPrefs.GetInt(GetKey(WAITER_COUNT), 1);

        InitMsg();
        InitWorker();
    }

    /// <summary>
    /// 清理
    /// </summary>
    public void Clear()
    {
        // Only the proxy lists are emptied here; Init creates new lists.
        workerList.Clear();
        waiterList.Clear();
        ClientMgr.Instance.Clear();

        // 清理消息
        ClearMsg();
    }

    /// <summary>
    /// 获取key值
    /// </summary>
    private string GetKey(string key)
    {
        // The key is KeyMoney, the count name and the world index joined by underscores, so
        // changing AtWorld selects another set of saved counts.
        return DGame.Instance.Item.KeyMoney + "_" + key + "_" + GameMgr.Instance.AtWorld.ToString();
    }

    /// <summary>
    /// 初始化消息
    /// </summary>
    private void InitMsg()
    {
        EventMgr.Instance.AddListener(EventID.RESTAURANT_UNLOCK, RestaurantUnlock);
        EventMgr.Instance.AddListener(EventID.WORKER_UPDATE, UpgradeWorker);
        EventMgr.Instance.AddListener(EventID.WORKER_REFRESH, RefreshWorld);
        EventMgr.Instance.AddListener(EventID.WORKER_MOVE, WorkerMove);
        EventMgr.Instance.AddListener(EventID.WAITER_UPDATE, UpgradeWaiter);

        EventMgr.Instance.AddListener(EventID.ROBBER_ATTACK_MANAGER, StartBattle);
    }

    /// <summary>
    /// 清理消息
    /// </summary>
    private void ClearMsg()
    {
        EventMgr.Instance.RemoveListener(EventID.RESTAURANT_UNLOCK, RestaurantUnlock);
        EventMgr.Instance.RemoveListener(EventID.WORKER_UPDATE, UpgradeWorker);
        EventMgr.Instance.RemoveListener(EventID.WORKER_REFRESH, RefreshWorld);
        EventMgr.Instance.RemoveListener(EventID.WORKER_MOVE, WorkerMove);
        EventMgr.Instance.RemoveListener(EventID.WAITER_UPDATE, UpgradeWaiter);

        EventMgr.Instance.RemoveListener(EventID.ROBBER_ATTACK_MANAGER, StartBattle);
    }

    /// <summary>
    /// 开店解锁
    /// </summary>
    private void RestaurantUnlock(object[] _objs)
    {
        // 员工解锁
        if (_objs != null)
        {
            (_objs[0] as Restaurant).GetWorkerProxy();
        }
        // A non-null payload only asks its Restaurant for a worker proxy and stops; the slot
        // checks below run only for a null payload.
        if (_objs != null)
        {
            return;
        }

        // GetGraphSlotCount equals AtWorld * WorkerMax, so the first test holds whenever
        // WorkerCount is not negative. CreateWorker then fills the list up to base plus count.
        if (GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WorkerMax + WorkerCount >= GetGraphSlotCount() ||
            GetGraphSlotCount() <= GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WorkerMax)
        {
            CreateWorker(false);
        }
        else
        {
            foreach (var item in workerList)
            {
                item.InitData();
            }
        }

        // 服务员解锁
        if (GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WaiterMax + WaiterCount >= GetGraphSlotCount()
            || GetGraphSlotCount() <= GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WaiterMax)
        {
            // The waiter test compares AtWorld * WaiterMax + WaiterCount with AtWorld * WorkerMax.
            // With AtWorld 1, WaiterMax 5, WorkerMax 6 and WaiterCount 1, 6 >= 6 holds and waiters
            // are created.
            CreateWaiter(false);
        }
        else
        {
            foreach (var item in waiterList)
            {
                item.InitData();
            }
        }
    }

    /// <summary>
    /// 升级服务员
    /// </summary>
    private void UpgradeWaiter(object[] _objs)
    {
        // Count is the rounded-up value of the waiter count upgrade plus one: a value of 2.3 gives
        // 3 + 1 = 4 waiters.
        WaiterCount = Mathf.CeilToInt(UpgradeMgr.Instance.GetValue(UsingType.Waiter, UpgradeType.Count)) + 1;

        if (_objs == null)
        {
            // With the same numbers and WaiterCount 2 this gives 5 + 2 - 6 = 1, so CreateWaiter
            // adds waiters up to index 6. A result of 0 or less only re-initialises the current
            // waiters.
            int count = GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WaiterMax + WaiterCount - GetGraphSlotCount();
            if (count > 0)
            {
                CreateWaiter(false);
            }
            else
            {
                foreach (var item in waiterList)
                {
                    item.InitData();
                }
            }
        }
    }

    /// <summary>
    /// 升级员工
    /// </summary>
    private void UpgradeWorker(object[] _objs)
    {
        // Same rule using the cook count upgrade.
        WorkerCount = Mathf.CeilToInt(UpgradeMgr.Instance.GetValue(UsingType.Worker, UpgradeType.Count)) + 1;

        // Only a null payload creates staff; any payload just updates and saves the count.
        if (_objs == null)
        {
            // The AtWorld * WorkerMax terms cancel against GetGraphSlotCount, so count equals
            // WorkerCount and CreateWorker runs whenever it is at least 1. It only adds cooks past
            // the current list length.
            int count = GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WorkerMax + WorkerCount - GetGraphSlotCount();
            if (count <= 0)
                return;
            CreateWorker(false);
        }
    }

    /// <summary>
    /// 刷新世界
    /// </summary>
    private void RefreshWorld(object[] _objs)
    {
        // The new world's saved counts.
        WorkerCount = PlayerPrefs.GetInt(GetKey(WORKER_COUNT), 1);
        WaiterCount = PlayerPrefs.GetInt(GetKey(WAITER_COUNT), 1);

        // Waiters at index base plus WaiterCount and above are dropped from the end. Their
        // waypoint and a client at their position go back first, because both are read from the
        // proxy that Destory then removes.
        for (int i = waiterList.Count - 1; i >= GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WaiterMax + WaiterCount; i--)
        {
            // 解锁后，将起点加入graph
            WaypointMgr.Instance.AddWaypoint(waiterList[i].Target);
            ClientMgr.Instance.AddClient(waiterList[i].transform.position, waiterList[i].Target.waitPos);

            waiterList[i].Destory();
            waiterList.RemoveAt(i);
        }

        // 服务员闲置移动
        if (_objs == null && GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WaiterMax + WaiterCount >=
            GetGraphSlotCount())
        {
            // 穷举水平，检查是否有空位
            bool isAllUsed = true;
            // Any index below base plus count with no waiter, or with a waiter that has no target,
            // counts as a free spot.
            for (int i = 0; i < GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WaiterMax + WaiterCount; i++)
            {
                if (i >= waiterList.Count || waiterList[i].Target == null)
                {
                    isAllUsed = false;
                    break;
                }
            }
            if (isAllUsed == false)
            {
                // CreateWaiter(true) adds waiters only outside a new world; in a new world this
                // init request creates none.
                CreateWaiter(true);
            }
        }

        // 解锁后，将起点移出graph
        for (int i = workerList.Count - 1; i >= GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WorkerMax + WorkerCount; i--)
        {
            // Each removed cook takes its waypoint and stool client out of the graph, closes the
            // bank and hides the money view, once per cook.
            WaypointMgr.Instance.RemoveWaypoint(workerList[i].Target);
            ClientMgr.Instance.RemoveClient(workerList[i].Target.stoolPos);

            Global.isBankOpen = false;
            EventMgr.Instance.Fire(EventID.HIDE_MONEY_VIEW);

            workerList[i].Destory();
            workerList.RemoveAt(i);
        }

        // 员工闲置移动
        if (_objs == null && GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WorkerMax + WorkerCount >= GetGraphSlotCount())
        {
            // 穷举水平，检查是否有空位
            bool isAllUsed = true;
            for (int i = 0; i < GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WorkerMax + WorkerCount; i++)
            {
                if (i >= workerList.Count || workerList[i].Target == null)
                {
                    isAllUsed = false;
                    break;
                }
            }
            if (isAllUsed == false)
            {
                // This is the same free-spot scan for cooks, and CreateWorker(true) follows the
                // same new-world rule.
                CreateWorker(true);
            }
        }

        // 服务员闲置移动
        if (_objs == null && GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WaiterMax + WaiterCount < GetGraphSlotCount())
        {
            // 穷举水平，检查是否有空位
            bool isAllUsed = true;
            // This block takes the opposite condition of the earlier waiter check, so for a null
            // payload at most one of the two runs.
            for (int i = 0; i < GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WaiterMax + WaiterCount; i++)
            {
                if (i >= waiterList.Count || waiterList[i].Target == null)
                {
                    isAllUsed = false;
                    break;
                }
            }
            if (isAllUsed == false)
            {
                CreateWaiter(true);
            }
        }

        // Every remaining cook and waiter is re-initialised once the lists have settled, new ones
        // included.
        foreach (var item in workerList)
        {
            item.InitData();
        }
        foreach (var item in waiterList)
        {
            item.InitData();
        }
    }

    /// <summary>
    /// 员工移动
    /// </summary>
    private void WorkerMove(object[] _objs)
    {
        // Payload is two cook indices: the two swap their targets.
        WaypointContent first = workerList[(int)_objs[0]].Target;
        // The first two elements must be boxed ints naming cook indices, and first keeps the old
        // target so both SetTarget calls use the targets from before the swap.
        workerList[(int)_objs[0]].SetTarget(workerList[(int)_objs[1]].Target);
        workerList[(int)_objs[1]].SetTarget(first);

        for (int i = 0; i < _objs.Length; i++)
        {
            // Only elements that are WorkerProxy instances act here: one without a target is added
            // to the list, and one with a target is removed. The int indices fail the as cast and
            // are skipped.
            WorkerProxy target = (_objs[i] as WorkerProxy);
            if (target != null)
            {
                if (target.Target == null)
                {
                    workerList.Add(target);
                }
                else
                {
                    workerList.Remove(target);
                }
            }
        }
    }

    /// <summary>
    /// 开始战斗
    /// </summary>
    private void StartBattle(object[] _objs)
    {
        // The fight flag is set and shooting is turned off before any staff member reacts.
        GameMgr.Instance.IsFight = true;
        GunMgr.Instance.isCanShoot = false;

        // 员工脱离购物车
        foreach (var item in workerList)
        {
            item.RobberFight();
        }
        foreach (var item in waiterList)
        {
            item.RobberFight();
        }
    }

    /// <summary>
    /// 初始化员工
    /// </summary>
    public void InitWorker()
    {
        // This world's staff indices start at AtWorld times the per-world maximum: with AtWorld 2,
        // WorkerMax 4 and WorkerCount 3, cooks 8, 9 and 10 are set.
        Restaurant restaurant = RestaurantMgr.Instance.GetRestaurant(GameMgr.Instance.AtWorld);

        // 员工替换
        if (restaurant.IsNew && restaurant.IsOpen == false)
        {
            // For a new restaurant that is not yet open, each worker position is first set with
            // index base + i + 1, before the counted cooks are set.
            for (int i = 0; i < restaurant.workerPosList.Count; i++)
            {
                restaurant.SetWorker(GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WorkerMax + i + 1);
            }
        }
        for (int i = GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WorkerMax;
            i < GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WorkerMax + WorkerCount; i++)
        {
            restaurant.SetWorker(i);
        }

        // 服务员替换
        if (restaurant.IsNew && restaurant.IsOpen == false)
        {
            for (int i = 0; i < restaurant.waiterPosList.Count; i++)
            {
                restaurant.SetWaiter(GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WaiterMax + i + 1);
            }
        }
        for (int i = GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WaiterMax;
            i < GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WaiterMax + WaiterCount; i++)
        {
            restaurant.SetWaiter(i);
        }
    }

    /// <summary>
    /// 创建员工
    /// </summary>
    private void CreateWorker(bool isInit)
    {
        // This runs unless both IsNewWorld and isInit hold. It creates cooks from the current list
        // length up to base plus count, so a list that is already that long gets nothing added.
        if (GameMgr.Instance.IsNewWorld == false || (GameMgr.Instance.IsNewWorld && isInit == false))
        {
            Restaurant restaurant = RestaurantMgr.Instance.GetRestaurant(GameMgr.Instance.AtWorld);

            for (int i = workerList.Count; i < GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WorkerMax + WorkerCount; i++)
            {
                CreateNewWorker(new object[] { restaurant });
            }
        }
    }

    /// <summary>
    /// 创建服务员
    /// </summary>
    private void CreateWaiter(bool isInit)
    {
        // This follows the same rule as CreateWorker, but against the waiter list and WaiterMax.
        if (GameMgr.Instance.IsNewWorld == false || (GameMgr.Instance.IsNewWorld && isInit == false))
        {
            Restaurant restaurant = RestaurantMgr.Instance.GetRestaurant(GameMgr.Instance.AtWorld);

            for (int i = waiterList.Count; i < GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WaiterMax + WaiterCount; i++)
            {
                CreateNewWorker(new object[] { null, restaurant });
            }
        }
    }

    /// <summary>
    /// 创建新员工
    /// </summary>
    /// <param name="_objs">餐厅</param>
    private void CreateNewWorker(object[] _objs)
    {
        // 员工
        if (_objs[0] != null)
        {
            // A non-null first element marks a cook; waiters pass null first and the restaurant
            // second.
            Restaurant restaurant = _objs[0] as Restaurant;

            // 员工放在池子外部
            GameObject model = GameObject.Instantiate(PoolMgr.Instance.GetPrefab(WorkerModelPrefab.Instance.modelList[1]),
                new Vector3(2f, 0.3f, -3.5f), Quaternion.identity);
            model.name = "Worker";
            NavMeshAgent nav = model.GetComponent<NavMeshAgent>();
            WorkerAgent newAgent = model.AddComponent<WorkerAgent>();
            nav.speed = 3f;
            nav.acceleration = 200f;

            // The worker type and the position slot both use the list count before Add, so list
            // order matches restaurant slots; more cooks than stations share them in turn.
            WorkerProxy newWorker = model.AddComponent<WorkerProxy>().Setup(WorkerProxy.GetWorkerType(workerList.Count),
                restaurant.workerPosList[workerList.Count % restaurant.workerPosList.Count], 1f, newAgent);
            restaurant.RunWorker(workerList.Count, newWorker);
            workerList.Add(newWorker);

            // 加载武器
            if (PlayerPrefs.GetInt(KeyManual.RECRUIT_WORKER, 0) == 1)
            {
                // When the RECRUIT_WORKER key is 1, the gun is parented to the model's first child
                // and placed at a fixed local offset.
                GameObject gun = GameObject.Instantiate(PoolMgr.Instance.GetPrefab(GunMgr.Instance.gunList[33]),
                    Vector3.zero, Quaternion.identity, model.transform.GetChild(0));
                gun.transform.localPosition = new Vector3(0f, 0.95f, 0.18f);
            }
        }
        else
        {
            Restaurant restaurant = _objs[1] as Restaurant;

            // 服务员放在池子外部
            GameObject model = GameObject.Instantiate(PoolMgr.Instance.GetPrefab(WorkerModelPrefab.Instance.modelList[3]),
                new Vector3(2f, 0.3f, -3.5f), Quaternion.identity);
            model.name = "Waiter";
            NavMeshAgent nav = model.GetComponent<NavMeshAgent>();
            nav.speed = 3f;
            nav.acceleration = 200f;

            // The waiter starts on an empty client taken from ClientMgr, and RunWaiter gets the
            // list index from before the Add.
            WaypointContent freeClient = ClientMgr.Instance.GetEmptyClient();
            WaiterProxy newWaiter = model.AddComponent<WaiterProxy>().Setup(freeClient, 1f, null, null, model.AddComponent<WaiterAgent>());
            restaurant.RunWaiter(waiterList.Count, newWaiter);
            waiterList.Add(newWaiter);

            // 加载托盘
            GameObject tray = GameObject.Instantiate(PoolMgr.Instance.GetPrefab("Waiter_Mt"),
                Vector3.zero, Quaternion.identity, model.transform.GetChild(0));
            // The tray sits under the first child at a fixed local offset, like the cook's gun.
            tray.transform.localPosition = new Vector3(0f, 1.03f, 0.33f);
        }
    }

    /// <summary>
    /// Staff slots of the nav graph that the worlds before this one take: this world's staff come after them.
    /// </summary>
    private int GetGraphSlotCount()
    {
        return GameMgr.Instance.AtWorld * DGame.Instance.Upgrade.WorkerMax;
    }

    /// <summary>
    /// 检查等待顾客的服务员
    /// </summary>
    public bool CheckWaitCustomerWaiter()
    {
        // Returns true at the first waiter that is waiting for a customer and is not running a
        // coroutine; an empty list gives false.
        foreach (var item in waiterList)
        {
            if (item.IsWaitCustomerWaiter() && item.IsCoroutine == false)
            {
                return true;
            }
        }
        return false;
    }
}
