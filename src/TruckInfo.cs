using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one truck's unlock state, level and current load. Views react through the three actions
/// rather than polling.
/// </summary>
public class TruckInfo
{
    public int truckIndex { get; private set; }

    private int worldIndex;
    private int baseCapacity;
    private int maxLevel;

    /// <summary>
    /// Unlock price of truck 1; truck n costs n times as much.
    /// </summary>
    private const double BASE_UNLOCK_COST = 2000;
    /// <summary>
    /// Upgrade price at level 1, times (index + 1); it grows by UPGRADE_GROWTH a level.
    /// </summary>
    private const double BASE_UPGRADE_COST = 100;
    private const double UPGRADE_GROWTH = 1.2;

    /// <summary>
    /// Key name for the saved unlock state. Renaming it changes the stored key.
    /// </summary>
    private const string UNLOCK_STATE = "UNLOCK_STATE";
    private UnlockState m_state;
    public UnlockState State
    {
        get { return m_state; }
        set { m_state = value; PlayerPrefs.SetInt(GetKey(UNLOCK_STATE), (int)value); }
    }

    /// <summary>
    /// Key name for the saved level. Renaming it changes the stored key.
    /// </summary>
    private const string LEVEL = "LEVEL";
    private int m_level;
    public int Level
    {
        get { return m_level; }
        set { m_level = value; PlayerPrefs.SetInt(GetKey(LEVEL), value); }
    }
    /// <summary>
    /// Current load, kept next to maxCapacity so the free space is the gap between the two.
    /// </summary>
    private int curCapacity;
    public int maxCapacity { get; private set; }
    public bool canSubmit { get; private set; }

    /// <summary>
    /// Raised for unlock, refresh and drive-off events. Each holds a single multicast delegate, so
    /// assign with += to keep other listeners.
    /// </summary>
    public System.Action unlockAction;
    public System.Action refreshAction;
    public System.Action moveAction;

    /// <summary>
    /// Workers queued at this truck, kept in arrival order.
    /// </summary>
    private List<WorkerProxy> waitList = new List<WorkerProxy>();

    /// <summary>
    /// Truck 0 starts unlocked; every truck starts at level 1 and waits at the dock.
    /// </summary>
    public TruckInfo(int truckIndex, int worldIndex, int baseCapacity, int maxLevel)
    {
        this.truckIndex = truckIndex;
        this.worldIndex = worldIndex;
        this.baseCapacity = baseCapacity;
        this.maxLevel = maxLevel;
        m_state = (UnlockState)PlayerPrefs.GetInt(GetKey(UNLOCK_STATE), truckIndex == 0 ? (int)UnlockState.Unlock : (int)UnlockState.Lock);
        m_level = PlayerPrefs.GetInt(GetKey(LEVEL), 1);
        canSubmit = true;
        RefreshData();
    }

    private void RefreshData()
    {
        // One more place a level: level 1 holds baseCapacity.
        maxCapacity = baseCapacity + Level - 1;
    }

    /// <summary>
    /// Per world and truck, e.g. world 1 truck 2 gives "1_2_LEVEL".
    /// </summary>
    private string GetKey(string key)
    {
        return worldIndex + "_" + truckIndex + "_" + key;
    }

    public void Clear()
    {
        unlockAction = null;
        refreshAction = null;
        moveAction = null;
        waitList.Clear();
    }

    public bool CheckMax()
    {
        return Level >= maxLevel;
    }

    public bool CheckCanUnlock()
    {
        return State == UnlockState.Lock && CurrencyMgr.Instance.Gold >= GetUnlockCost();
    }

    public double GetUnlockCost()
    {
        return BASE_UNLOCK_COST * truckIndex;
    }

    public double GetUpgradeCost()
    {
        return System.Math.Round(BASE_UPGRADE_COST * (truckIndex + 1) * System.Math.Pow(UPGRADE_GROWTH, Level - 1));
    }

    public void Unlock()
    {
        if (!CheckCanUnlock())
            return;

        CurrencyMgr.Instance.Gold -= GetUnlockCost();
        State = UnlockState.Unlock;
        MissionMgr.Instance.CheckAddMissionCount(MissionType.UnlockCar, 1);
        unlockAction?.Invoke();
    }

    public bool CheckCanUpgrade()
    {
        return !CheckMax() && CurrencyMgr.Instance.Gold >= GetUpgradeCost();
    }

    public void SetCanSubmit(bool enable)
    {
        canSubmit = enable;
    }

    public void ClearCapacity()
    {
        curCapacity = 0;
        refreshAction?.Invoke();
    }

    /// <summary>
    /// The one payer of a truck upgrade: it takes the current level's price from the wallet.
    /// </summary>
    public void Upgrade()
    {
        if (!CheckCanUpgrade())
            return;

        CurrencyMgr.Instance.Gold -= GetUpgradeCost();
        Level++;
        RefreshData();
        MissionMgr.Instance.CheckAddMissionCount(MissionType.UpgradeCar, 1);
        refreshAction?.Invoke();
    }

    /// <summary>
    /// Back at the dock: the workers in line hand over their loads.
    /// </summary>
    public void SetToWait()
    {
        canSubmit = true;
        CheckWait();
    }

    public void AddWait(WorkerProxy target)
    {
        waitList.Add(target);
        CheckWait();
    }

    public void RemoveWait(WorkerProxy target)
    {
        waitList.Remove(target);
    }

    /// <summary>
    /// While the truck is at the dock and has room, the first worker in line hands over one piece at a
    /// time; an emptied worker leaves the line and flies back down.
    /// </summary>
    private void CheckWait()
    {
        while (canSubmit && waitList.Count > 0 && GetSpace() > 0)
        {
            WorkerProxy worker = waitList[0];
            worker.AddCapacity(false);
            AddCapacity(1);
            if (worker.curCapacity <= 0)
            {
                waitList.RemoveAt(0);
                worker.RefreshHand();
                worker.SwitchState(WorkerState.DOWN);
            }
        }
    }

    public int GetSpace()
    {
        return maxCapacity - curCapacity;
    }

    /// <summary>
    /// Full, the truck drives off (moveAction).
    /// </summary>
    public void AddCapacity(int count)
    {
        curCapacity += count;
        refreshAction?.Invoke();
        if (GetSpace() <= 0)
        {
            moveAction?.Invoke();
        }
    }
}
