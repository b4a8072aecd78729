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
    /// Public field with no validation. Any index can be written here.
    /// </summary>
    public int worldIndex;
    private List<FloorInfo> infoList;
    public List<FloorInfo> InfoList => default;
    /// <summary>
    /// 初始化解锁数量
    /// </summary>
    private const string START_LEVEL = "START_LEVEL";
    private int m_startLevel;
    /// <summary>
    /// 初始化解锁数量
    /// </summary>
    public int StartLevel
    {
        get { return m_startLevel; }
        private set { m_startLevel = value; }
    }

    /// <summary>
    /// 解锁action
    /// </summary>
    public System.Action<int> unlockAction;

    /// <summary>
    /// Set only inside this class, but the BeltInfo it points to can still be changed by callers.
    /// </summary>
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

    /// <summary>
    /// Invoked when a delivery is produced.
    /// </summary>
    public System.Action createAction;
    /// <summary>
    /// Invoked to refresh the start animation.
    /// </summary>
    public System.Action refreshStartAnim;

    private string GetKey(string key)
    {
        return null;
    }

    public void Clear()
    {
    }

    /// <summary>
    /// 初始化楼层列表
    /// </summary>
    private void InitList()
    {
    }

    public void Update()
    {
    }

    /// <summary>
    /// 获取启动资金升级消耗
    /// </summary>
    public double GetStartUpgradeCost()
    {
        return default;
    }

    /// <summary>
    /// 检验是否解锁所有楼层
    /// </summary>
    public bool CheckUnlockMax()
    {
        return default;
    }

    public bool CheckRestaurantCanUnlock()
    {
        return default;
    }

    public int GetUnlockCount()
    {
        return default;
    }

    /// <summary>
    /// 获取下个楼层信息
    /// </summary>
    public FloorInfo GetNextFloor()
    {
        return default;
    }

    /// <summary>
    /// 检查是否可购买
    /// </summary>
    public bool CheckCanBuy()
    {
        return default;
    }

    public void UnlockFloor(int floorCurIndex)
    {
    }

    /// <summary>
    /// 获取启动资金收益
    /// </summary>
    public double GetStartGain()
    {
        return default;
    }

    public float GetStartMul()
    {
        return default;
    }

    /// <summary>
    /// 刷新创建时间
    /// </summary>
    private void RefreshCreateTime()
    {
    }

    public bool CheckSaveMax(bool isCooked)
    {
        return default;
    }

    public void AddSaveCapacity(bool isCooked, Transform target)
    {
    }

    public double GetGain(MachiningType type)
    {
        return default;
    }

    public bool CheckStartMax()
    {
        return default;
    }

    public void UpgradeStart()
    {
    }

    /// <summary>
    /// Both proxy types go through one entry point, and isCooked picks the queue. A caller may pass
    /// only the proxy relevant to that queue.
    /// </summary>
    public void AddWait(bool isCooked, WorkerProxy target, WaiterProxy target2)
    {
    }

    public void CheckCookedWait()
    {
    }

    public void CheckRawWait()
    {
    }

    /// <summary>
    /// Mirrors AddWait. Use the same isCooked value as the matching add call.
    /// </summary>
    public void RemoveWait(bool isCooked, WorkerProxy target, WaiterProxy target2)
    {
    }

    /// <summary>
    /// Marks the cooked or raw store as currently being collected from.
    /// </summary>
    public void SetGetting(bool isCooked, bool enable)
    {
    }

    public double GetAllGain()
    {
        return default;
    }

    public void UnlockStart()
    {
    }

    public bool CheckCanUpgradeStart()
    {
        return default;
    }
}
