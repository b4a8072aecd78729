/*
 * Keeps the factory state of one world: up to four floors built from that world's RefFloor
 * entries, a start level saved in PlayerPrefs under a key that includes the world index, and a
 * BeltInfo that receives the belt calls. Floors unlock in list order, so the next floor to buy is
 * the one whose index equals the number already unlocked. Update adds up frame time and raises
 * createAction once per createTime, and the interval shrinks as the start level rises. Gains
 * combine floor gains with the start multiplier and BoostMgr's total multiplier. After Clear,
 * Update does nothing more on this instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 厂房信息
/// </summary>
public class FactoryInfo
{
    /// <summary>
    /// 楼层最大数量
    /// </summary>
    public const int MAX_FLOOR_COUNT = 4;
    /// <summary>
    /// 基础启动资金
    /// </summary>
    private const double BASE_START_COST = 22;
    /// <summary>
    /// 基础收益
    /// </summary>
    private const double BASE_GAIN = 20;
    /// <summary>
    /// 基础运输时间
    /// </summary>
    private const float BASE_CREATE_TIME = 3f;
    /// <summary>
    /// 最大等级
    /// </summary>
    private const int MAX_LEVEL = 20;

    /// <summary>
    /// Picks which RefFloor entries are loaded and is added to the saved key.
    /// </summary>
    public int worldIndex;
    private List<FloorInfo> infoList;
    public List<FloorInfo> InfoList => infoList;
    /// <summary>
    /// 初始化解锁数量
    /// </summary>
    private const string START_LEVEL = "START_LEVEL";
    /// <summary>
    /// A value of 0 means the start level was never unlocked; the setter writes every change
    /// through to PlayerPrefs.
    /// </summary>
    private int m_startLevel;
    /// <summary>
    /// 初始化解锁数量
    /// </summary>
    public int StartLevel
    {
        get { return m_startLevel; }
        private set { m_startLevel = value; PlayerPrefs.SetInt(GetKey(START_LEVEL), value); }
    }

    /// <summary>
    /// 解锁action
    /// </summary>
    public System.Action<int> unlockAction;

    public BeltInfo beltInfo { get; private set; }

    /// <summary>
    /// 运输间隔
    /// </summary>
    private float createTime;
    /// <summary>
    /// 计时器
    /// </summary>
    private float timer;
    /// <summary>
    /// 初始化依赖
    /// </summary>
    private bool isInit;

    public System.Action createAction;
    public System.Action refreshStartAnim;

    public FactoryInfo(int _worldIndex)
    {
        worldIndex = _worldIndex;
        beltInfo = new BeltInfo();
        InitList();
        // A fresh save reads 0 here, so UnlockStart raises the level to 1 and saves it.
        m_startLevel = PlayerPrefs.GetInt(GetKey(START_LEVEL), 0);
        if (StartLevel == 0)
        {
            UnlockStart();
        }
        // The interval is set before isInit turns true, so Update never runs with createTime still
        // 0.
        RefreshCreateTime();
        isInit = true;
    }

    private string GetKey(string key)
    {
        // For example, world 2 gives "START_LEVEL_2".
        return key + "_" + worldIndex;
    }

    public void Clear()
    {
        // Nothing here sets isInit back to true, so Update stays idle after this.
        isInit = false;
        beltInfo.Clear();
        createAction = null;
        refreshStartAnim = null;
        unlockAction = null;
    }

    /// <summary>
    /// 初始化楼层列表
    /// </summary>
    private void InitList()
    {
        // The floors must include at least one RefFloor for this world, because the code below
        // reads infoList[0].
        infoList = new List<FloorInfo>();
        foreach (RefFloor refFloor in RefFloor.cacheMap.Values)
        {
            // Only the first four matching entries, in cacheMap's enumeration order, are kept.
            if (refFloor.WorldIndex == worldIndex && infoList.Count < MAX_FLOOR_COUNT)
            {
                infoList.Add(new FloorInfo(refFloor));
            }
        }
        // The first floor is open from the start.
        if (infoList[0].level == 0)
        {
            infoList[0].Upgrade();
        }
    }

    public void Update()
    {
        if (!isInit)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer >= createTime)
        {
            // Subtracting keeps the leftover time. When a long frame spans several intervals, only
            // one createAction fires, and the rest catch up on later frames.
            timer -= createTime;
            createAction?.Invoke();
        }
    }

    /// <summary>
    /// 获取启动资金升级消耗
    /// </summary>
    public double GetStartUpgradeCost()
    {
        // Each level costs half as much again as the one before.
        return System.Math.Round(BASE_START_COST * System.Math.Pow(1.5, StartLevel - 1));
    }

    /// <summary>
    /// 检验是否解锁所有楼层
    /// </summary>
    public bool CheckUnlockMax()
    {
        return GetUnlockCount() >= infoList.Count;
    }

    /// <summary>
    /// The restaurant may open once a second floor runs.
    /// </summary>
    public bool CheckRestaurantCanUnlock()
    {
        return GetUnlockCount() > 1;
    }

    public int GetUnlockCount()
    {
        // Counts the floors with a level above 0.
        return infoList.FindAll(info => info.level > 0).Count;
    }

    /// <summary>
    /// 获取下个楼层信息
    /// </summary>
    public FloorInfo GetNextFloor()
    {
        // With two floors unlocked this returns infoList[2].
        return CheckUnlockMax() ? null : infoList[GetUnlockCount()];
    }

    /// <summary>
    /// 检查是否可购买
    /// </summary>
    public bool CheckCanBuy()
    {
        // The short circuit keeps GetNextFloor from being read when it would return null.
        return !CheckUnlockMax() && CurrencyMgr.Instance.Gold >= GetNextFloor().upgradeCost;
    }

    public void UnlockFloor(int floorCurIndex)
    {
        // No gold is taken and no check is made here.
        infoList[floorCurIndex].Upgrade();
        MissionMgr.Instance.CheckAddMissionRate(MissionType.UnlockLine, floorCurIndex);
        Facade.SendNotification(MsgDefine.CAMERA_BORDER);
        unlockAction?.Invoke(floorCurIndex);
    }

    /// <summary>
    /// 获取启动资金收益, with the running boosts
    /// </summary>
    public double GetStartGain()
    {
        // This grows linearly: start level 3 gives 60 times the boost multiplier.
        return BASE_GAIN * StartLevel * BoostMgr.Instance.GetTotalMul();
    }

    /// <summary>
    /// Each start level above the first adds a tenth.
    /// </summary>
    public float GetStartMul()
    {
        // Start level 5 gives 1.4, so createTime becomes 3 / 1.4 ≈ 2.14 seconds. The cost then
        // follows 22 × 1.5^(level−1): level 3 gives 49.5, which rounds to 50.
        return 1f + (StartLevel - 1) * 0.1f;
    }

    /// <summary>
    /// 刷新创建时间
    /// </summary>
    private void RefreshCreateTime()
    {
        createTime = BASE_CREATE_TIME / GetStartMul();
    }

    public bool CheckSaveMax(bool isCooked)
    {
        return beltInfo.CheckSaveMax(isCooked);
    }

    public void AddSaveCapacity(bool isCooked, Transform target)
    {
        beltInfo.AddSaveCapacity(isCooked, target);
    }

    /// <summary>
    /// Gain of the floors of that type, times the start multiplier and the running boosts.
    /// </summary>
    public double GetGain(MachiningType type)
    {
        double gain = 0;
        foreach (FloorInfo info in infoList)
        {
            if (info.refFloor.MachiningType == type)
            {
                gain += info.gain;
            }
        }
        // Floors of other machining types add nothing to the sum.
        return gain * GetStartMul() * BoostMgr.Instance.GetTotalMul();
    }

    public bool CheckStartMax()
    {
        return StartLevel >= MAX_LEVEL;
    }

    public void UpgradeStart()
    {
        // The setter saves the new level. No gold check and no MAX_LEVEL check happen here.
        StartLevel++;
        RefreshCreateTime();
        refreshStartAnim?.Invoke();
    }

    public void AddWait(bool isCooked, WorkerProxy worker, WaiterProxy waiter)
    {
        beltInfo.AddWait(isCooked, worker, waiter);
    }

    public void CheckCookedWait()
    {
        beltInfo.CheckCookedWait();
    }

    public void CheckRawWait()
    {
        beltInfo.CheckRawWait();
    }

    public void RemoveWait(bool isCooked, WorkerProxy worker, WaiterProxy waiter)
    {
        beltInfo.RemoveWait(isCooked, worker, waiter);
    }

    public void SetGetting(bool isCooked, bool enable)
    {
        beltInfo.SetGetting(isCooked, enable);
    }

    public double GetAllGain()
    {
        double gain = 0;
        foreach (FloorInfo info in infoList)
        {
            gain += info.gain;
        }
        // This matches GetGain, but it sums every floor regardless of type.
        return gain * GetStartMul() * BoostMgr.Instance.GetTotalMul();
    }

    public void UnlockStart()
    {
        StartLevel = 1;
    }

    public bool CheckCanUpgradeStart()
    {
        return !CheckStartMax() && CurrencyMgr.Instance.Gold >= GetStartUpgradeCost();
    }
}
