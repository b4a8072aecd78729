using UnityEngine;

/// <summary>
/// Player data under the names the top bar and rows use. money and diamond are the wallet's balances as
/// whole numbers, so the counters tween integers; writing them applies the change to the wallet.
/// </summary>
public static class UserInfo
{
    private const string GUIDE_STEP = "GUIDE_STEP";

    public static long money
    {
        get { return (long)CurrencyMgr.Instance.Gold; }
        set { CurrencyMgr.Instance.Gold += value - money; }
    }

    public static long diamond
    {
        get { return (long)CurrencyMgr.Instance.Diamond; }
        set { CurrencyMgr.Instance.Diamond += value - diamond; }
    }

    public static int guideStep
    {
        get { return PlayerPrefs.GetInt(GUIDE_STEP, 0); }
        set { PlayerPrefs.SetInt(GUIDE_STEP, value); }
    }

    private const string VIP_CARD_SURPLUS = "VIP_CARD_SURPLUS";

    /// <summary>
    /// Days left on the VIP card.
    /// </summary>
    public static int vipCardSurplus
    {
        get { return PlayerPrefs.GetInt(VIP_CARD_SURPLUS, 0); }
        set { PlayerPrefs.SetInt(VIP_CARD_SURPLUS, value); }
    }
}
