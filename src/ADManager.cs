using System;
using LorraVia.Bundles.Internal;
using Purchasing;

/// <summary>
/// In-app purchases. The one product is the VIP card.
/// </summary>
public class ADManager : Singleton<ADManager>
{
    private const string VIP_CARD_ID = "vip_card";

    /// <summary>
    /// Buys a VIP card of the given days; once the store says paid, the days are added and onSuccess runs.
    /// </summary>
    public void PlayIAP(int days, Action onSuccess)
    {
        Store.Purchase(VIP_CARD_ID, paid =>
        {
            if (paid)
            {
                UserInfo.vipCardSurplus += days;
                onSuccess();
            }
        });
    }
}
