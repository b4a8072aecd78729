using UnityEngine;

/// <summary>
/// 升级数据
/// </summary>
public class UpgradeInfo
{
    /// <summary>
    /// 世界下标
    /// </summary>
    private int worldIndex;

    /// <summary>
    /// 升级参数
    /// </summary>
    public RefUpgrade refUpgrade { get; private set; }

    /// <summary>
    /// LEVEL key值
    /// </summary>
    private const string LEVEL = "LEVEL";

    /// <summary>
    /// 等级
    /// </summary>
    private int m_level;

    public int Level
    {
        get
        {
            return m_level;
        }

        private set
        {
            m_level = value;
            // Every assignment writes straight to PlayerPrefs, so the level is saved on each
            // change, including the increment in Upgrade.
            PlayerPrefs.SetInt(GetKey(LEVEL), m_level);
        }
    }

    public UpgradeInfo(RefUpgrade refUpgrade, int worldIndex)
    {
        this.refUpgrade = refUpgrade;
        this.worldIndex = worldIndex;
        m_level = PlayerPrefs.GetInt(GetKey(LEVEL), 0);
    }

    /// <summary>
    /// 获取key值
    /// </summary>
    private string GetKey(string key)
    {
        return key + "_" + refUpgrade.Index.ToString();
    }

    /// <summary>
    /// 获取升级数值
    /// </summary>
    public float GetValue()
    {
        // Linear in level: with FirstValue 1 and LevelValue 0.5, level 4 gives 1 + 4 * 0.5 = 3.
        return refUpgrade.FirstValue + (Level * refUpgrade.LevelValue);
    }

    /// <summary>
    /// 获取升级花费
    /// </summary>
    public double GetCost()
    {
        // Exponential in level: with FirstCost 10 and CostGrowth 1.1, level 3 costs 10 * 1.1^3 =
        // 13.31.
        return refUpgrade.FirstCost * System.Math.Pow(refUpgrade.CostGrowth, Level);
    }

    /// <summary>
    /// 升级
    /// </summary>
    public void Upgrade(bool isFree)
    {
        // The analytics events are sent before Level++, so Level + 1 in them is the level being
        // reached.
        switch (refUpgrade.UsingType)
        {
            case UsingType.Worker:
                MissionMgr.Instance.CheckAddMissionCount(MissionType.UpgradeWorker, 1);
                // When the cash string contains "B", only the part from "B" onward is logged;
                // otherwise the whole string is. The suffix records whether the upgrade was paid
                // for by an ad or with money.
                UMengMgr.Instance.LogPlayerMoney((MoneyMgr.Instance.StringCash.IndexOf("B") > -1 ?
                    MoneyMgr.Instance.StringCash.Substring(MoneyMgr.Instance.StringCash.IndexOf("B")) : MoneyMgr.Instance.StringCash)
                + (isFree ? "ad" : "usd"), "kvssd?" + (Level + 1));
                UMengMgr.Instance.LogPlayerEvent("levelup", "kvssd?" + (Level + 1));
                break;

            case UsingType.Waiter:
                MissionMgr.Instance.CheckAddMissionCount(MissionType.UpgradeWorker, 1);
                UMengMgr.Instance.LogPlayerMoney((MoneyMgr.Instance.StringCash.IndexOf("B") > -1 ?
                    MoneyMgr.Instance.StringCash.Substring(MoneyMgr.Instance.StringCash.IndexOf("B")) : MoneyMgr.Instance.StringCash)
                + (isFree ? "ad" : "usd"), "echd?" + (Level + 1));
                UMengMgr.Instance.LogPlayerEvent("levelup", "echd?" + (Level + 1));
                break;

            default:
                break;
        }

        Level++;

        switch (refUpgrade.Index)
        {
            case 5:
            case 6:
            case 8:
            case 9:
                // For these indexes the world is refreshed and the battle state re-initialised
                // after the level changes.
                EventMgr.Instance.Fire(EventID.REFRESH_WORLD);
                EventMgr.Instance.Fire(EventID.INIT_BATTLE);
                break;

            // The staff counts follow their upgrades.
            case 26:
                EventMgr.Instance.Fire(EventID.WORKER_UPDATE);
                break;
            case 27:
                EventMgr.Instance.Fire(EventID.WAITER_UPDATE);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 获取进度百分比
    /// </summary>
    public float GetPercent()
    {
        // Maps levels 0 to MaxLv onto 0 to 1 for the progress fill; MaxLv is the same cap that
        // CheckMax uses.
        return (float)Level / refUpgrade.MaxLv;
    }

    /// <summary>
    /// 检查是否可以升级
    /// </summary>
    public bool CheckCanUpgrade()
    {
        // Despite its name, CheckMax returns true when the upgrade is below its cap, so both
        // conditions must hold.
        return MoneyMgr.Instance.IsEnough(GetCost()) && CheckMax();
    }

    /// <summary>
    /// 检查是否满级
    /// </summary>
    public bool CheckMax()
    {
        // Returns false once the upgrade has reached its cap.
        if (Level >= refUpgrade.MaxLv)
            return false;
        switch (refUpgrade.Index)
        {
            case 24:
            case 25:
            case 26:
            case 27:
                // These indexes are capped at five levels per world reached: in world index 2, the
                // cap is (2 + 1) * 5 = 15.
                if (Level >= (GameMgr.Instance.AtWorld + 1) * 5)
                    return false;
                break;
        }
        return true;
    }
}
