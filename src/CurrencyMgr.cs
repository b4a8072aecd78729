/*
 * Keeps gold and diamond balances in memory, and each setter writes the new value to PlayerPrefs
 * under a key prefixed with GameMgr.Instance.AtWorld, then broadcasts a change message. Init loads
 * the balances and subscribes to the game-start event so they are reloaded whenever it fires;
 * Clear removes that subscription.
 */
using System.Globalization;
using DG.Tweening;
using LorraVia.Bundles.Internal;
using UnityEngine;

/// <summary>
/// Holds the common (Gold) and premium (Diamond) balances, saved and loaded per world in PlayerPrefs.
/// </summary>
public class CurrencyMgr : Singleton<CurrencyMgr>
{
    private const string GOLD = "Gold";
    private double m_gold;

    private const string DIAMOND = "DIAMOND";
    private double m_diamond;

    public double Gold {
        get { return m_gold; }
        set
        {
            m_gold = value;
            // The round-trip format with invariant culture lets the saved string parse back to the
            // same double on any locale.
            PlayerPrefs.SetString(GetKey(GOLD), value.ToString("R", CultureInfo.InvariantCulture));
            MsgCenter.SendMsg("Money_Change");
        }
    }

    public double Diamond {
        get { return m_diamond; }
        set
        {
            m_diamond = value;
            PlayerPrefs.SetString(GetKey(DIAMOND), value.ToString("R", CultureInfo.InvariantCulture));
            MsgCenter.SendMsg("Diamond_Change");
        }
    }

    public void Init()
    {
        RefreshWorld(null);

        InitMsg();
    }

    public void Clear()
    {
        ClearMsg();
    }

    private void InitMsg()
    {
        MsgCenter.AddMsg(((int)MsgType.Event_游戏启动游戏), RefreshWorld);
    }

    private void ClearMsg()
    {
        MsgCenter.RemoveMsg(((int)MsgType.Event_游戏启动游戏), RefreshWorld);
    }

    private void RefreshWorld(object[] _objs)
    {
        // Missing keys default to 10000. Assigning through the setters writes the loaded values
        // straight back and sends both change messages.
        Gold = double.Parse(PlayerPrefs.GetString(GetKey(GOLD), "10000"), CultureInfo.InvariantCulture);
        Diamond = double.Parse(PlayerPrefs.GetString(GetKey(DIAMOND), "10000"), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Prefixing the world index keeps each world's balances separate, e.g. world 3 gives "3_Gold".
    /// </summary>
    private string GetKey(string key)
    {
        return GameMgr.Instance.AtWorld + "_" + key;
    }
}
