using System.Collections.Generic;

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
    /// Key name for the saved unlock state. Renaming it changes the stored key.
    /// </summary>
    private const string UNLOCK_STATE = "UNLOCK_STATE";
    private UnlockState m_state;
    public UnlockState State
    {
        get { return m_state; }
        set { m_state = value; }
    }

    /// <summary>
    /// Key name for the saved level. Renaming it changes the stored key.
    /// </summary>
    private const string LEVEL = "LEVEL";
    private int m_level;
    public int Level
    {
        get { return m_level; }
        set { m_level = value; }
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
    public System.Action refreshActon;
    public System.Action moveAction;

    /// <summary>
    /// Workers queued at this truck, kept in arrival order.
    /// </summary>
    private List<WorkerProxy> waitList;

    private void RefreshData()
    {
    }

    private string GetKey(string key)
    {
        return null;
    }

    public void Clear()
    {
    }

    public bool CheckMax()
    {
        return default;
    }

    public bool CheckCanUnlock()
    {
        return default;
    }

    public double GetUnlockCost()
    {
        return default;
    }

    public double GetUpgradeCost()
    {
        return default;
    }

    public void Unlock()
    {
    }

    public bool CheckCanUpgrade()
    {
        return default;
    }

    public void SetCanSubmit(bool enable)
    {
    }

    public void ClearCapacity()
    {
    }

    public void Upgrade()
    {
    }

    public void SetToWait()
    {
    }

    public void AddWait(WorkerProxy target)
    {
    }

    public void RemoveWait(WorkerProxy target)
    {
    }

    private void CheckWait()
    {
    }

    public int GetSpace()
    {
        return default;
    }

    public void AddCapacity(int count)
    {
    }
}
