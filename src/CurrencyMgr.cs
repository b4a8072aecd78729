using DG.Tweening;
using UnityEngine;

/// <summary>
/// Holds the common (Gold) and premium (Diamond) balances, loaded per building from PlayerPrefs.
/// </summary>
public class CurrencyMgr : Singleton<CurrencyMgr>
{
    private const string GOLD = "Gold";
    private double m_gold;

    private const string DIAMOND = "DIAMOND";
    private double m_diamond;

    public double Gold {
        get { return m_gold; }
        set { m_gold = value; }
    }

    public double Diamond {
        get { return m_diamond; }
        set { m_diamond = value; }
    }

    public void Init()
    {
        // int.Parse throws on a stored value that is not an integer or exceeds int range, though
        // the balance is a double.
        Gold = int.Parse(PlayerPrefs.GetString(GetKey(GOLD), "10000"));
        Diamond = int.Parse(PlayerPrefs.GetString(GetKey(DIAMOND), "10000"));

        InitMsg();
    }

    public void Clear()
    {
        ClearMsg();
    }

    private void InitMsg()
    {
        // Must be paired with Clear, which removes this same listener.
        MessageCenter.Instance.AddListener(((int)MsgType.Event_游戏启动游戏), RefreshWorld);
    }

    private void ClearMsg()
    {
        MessageCenter.Instance.RemoveListener(((int)MsgType.Event_游戏启动游戏), RefreshWorld);
    }

    private void RefreshWorld(object[] _objs)
    {
    }

    /// <summary>
    /// Prefixing the building id keeps each building's balances separate, e.g. id 3 gives "3_Gold".
    /// </summary>
    private string GetKey(string key)
    {
        return BuildMgr.Instance.BuildingData.Id + "_" + key;
    }
}
