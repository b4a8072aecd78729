// Stand-in for the Google Mobile Ads SDK (namespace GoogleMobileAds.Api); there is no ad network here:
// a rewarded ad loads at once and is reported as watched when shown.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdError
    {
        readonly string message;
        public AdError(string message) { this.message = message; }
        public string GetMessage() => message;
    }

    public class LoadAdError : AdError
    {
        public LoadAdError(string message) : base(message) { }
    }

    public class Reward { }

    public class RewardedAd
    {
        bool used;

        public static void Load(string adUnitId, AdRequest request, Action<RewardedAd, LoadAdError> adLoadCallback)
            => adLoadCallback?.Invoke(new RewardedAd(), null);

        public bool CanShowAd() => !used;

        public void Show(Action<Reward> userRewardEarnedCallback)
        {
            if (used) return;
            used = true;
            userRewardEarnedCallback?.Invoke(new Reward());
        }
    }

    public class InterstitialAd { }

    public class BannerView { }
}
