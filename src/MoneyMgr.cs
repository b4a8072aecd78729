using LorraVia.Bundles.Internal;

/// <summary>
/// Upgrade-side names of the wallet's gold.
/// </summary>
public class MoneyMgr : Singleton<MoneyMgr>
{
    public string StringCash
    {
        get { return CurrencyMgr.Instance.Gold.ToString("0"); }
    }

    public bool IsEnough(double cost)
    {
        return CurrencyMgr.Instance.Gold >= cost;
    }
}
