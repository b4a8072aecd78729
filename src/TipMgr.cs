/// <summary>
/// Tips that lead somewhere.
/// </summary>
public static class TipMgr
{
    /// <summary>
    /// The player lacks the currency with this id: says so and opens the shop.
    /// </summary>
    public static void ShowGoShop(int currencyID)
    {
        FSGameTip.GetInstance().ShowTip((CurrencyType)currencyID == CurrencyType.Diamond ? MsgType.NoDiamond : MsgType.NoMoney);
        ShopWindow.GetInstance().Open();
    }
}
