/*
 * Sets the wallet before the first second of play, then checks that the top bar shows those values
 * and that the top and mission panels are active.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartInitsManagersAndTopBarShowsWallet()
    {
        CurrencyMgr.Instance.Gold = 1234;
        CurrencyMgr.Instance.Diamond = 56;
        Host.Run(1);

        Assert.Equal("1234", TextAt("Canvas/TopDataWindow/BgCoin/TxtCoin"));
        Assert.Equal("56", TextAt("Canvas/TopDataWindow/BgDiamond/TxtDiamond"));
        Assert.True(Find("Canvas/TopPanel").activeInHierarchy);
        Assert.True(Find("Canvas/MissionPanel").activeInHierarchy);
    }
}
