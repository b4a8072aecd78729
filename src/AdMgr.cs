using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using LorraVia.Bundles.Internal;
using UnityEngine;

/// <summary>
/// Rewarded ads, one loaded ad kept per ad position.
/// </summary>
public class AdMgr : Singleton<AdMgr>
{
    private const string REWARD_UNIT_ID = "reward";

    private readonly Dictionary<AdPosDefine, RewardedAd> adDic = new Dictionary<AdPosDefine, RewardedAd>();

    /// <summary>
    /// Loads an ad for the position, so its next show can play.
    /// </summary>
    public void SetReady(AdPosDefine pos)
    {
        RewardedAd.Load(REWARD_UNIT_ID, new AdRequest(), (ad, error) =>
        {
            if (error != null)
            {
                Debug.LogError("[AdMgr] " + pos + ": " + error.GetMessage());
                return;
            }
            adDic[pos] = ad;
        });
    }

    /// <summary>
    /// Shows the position's ad; onReward runs once the player has watched it. Without a loaded ad the
    /// NoAD tip shows.
    /// </summary>
    public void ShowReward(AdPosDefine pos, Action onReward)
    {
        RewardedAd ad;
        if (!adDic.TryGetValue(pos, out ad) || !ad.CanShowAd())
        {
            SetReady(pos);
            if (!adDic.TryGetValue(pos, out ad) || !ad.CanShowAd())
            {
                FSGameTip.GetInstance().ShowTip(MsgType.NoAD);
                return;
            }
        }
        adDic.Remove(pos);
        ad.Show(reward => onReward());
        SetReady(pos);
    }
}
