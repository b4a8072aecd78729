/*
 * Drives the running game and checks the wallet, the top bar, the tip and double buttons, boosts
 * and score. Each test sets state through the managers, messages or taps, advances simulated time
 * with Host.Run, and reads back manager values or label text by scene path. Restart quits and
 * starts again on the same save folder, so a value checked after it must have been saved and
 * loaded.
 */
using System.Reflection;
using LorraVia.Bundles.Internal;
using UnityEngine;
using Xunit;

public class EconomyTests : GameTest
{
    private const string COIN = "Canvas/TopDataWindow/BgCoin/TxtCoin";

    [Fact]
    public void WalletIsKeptPerWorldAndSurvivesRestart()
    {
        // Gold goes through CurrencyMgr and diamonds through UserInfo. The final check reads 9997
        // through CurrencyMgr, so both reach the same diamond count, which starts at 10000.
        CurrencyMgr.Instance.Gold = 500.5;
        UserInfo.diamond -= 3;
        // World 1 has a wallet of its own, starting at 10000 and not at world 0's 500.5.
        game.ChangeWorld(1);
        Host.Run(1);
        Assert.Equal(10000, CurrencyMgr.Instance.Gold);
        Assert.Equal("10000", TextAt(COIN));
        CurrencyMgr.Instance.Gold = 42;

        // After the restart the label reads 42, so the game comes back in world 1 with that
        // world's gold saved.
        Restart();
        Host.Run(1);
        Assert.Equal("42", TextAt(COIN));
        game.ChangeWorld(0);
        Assert.Equal(500.5, CurrencyMgr.Instance.Gold);
        Assert.Equal(9997, CurrencyMgr.Instance.Diamond);
    }

    [Fact]
    public void TopBarMovesGuideHandAndFliesCollectedCoins()
    {
        Find("Canvas/TopDataWindow/Bottom/Worker").transform.position = new Vector3(300, 40, 0);
        // Guide state 3 shows the hand on the Worker button's world position; state 7 hides it
        // again.
        MsgCenter.SendMsg("New_Guide_State", 3);
        Assert.True(Find("Canvas/TopDataWindow/Guide").activeSelf);
        Assert.Equal(Find("Canvas/TopDataWindow/Bottom/Worker").transform.position, Find("Canvas/TopDataWindow/Guide").transform.position);
        MsgCenter.SendMsg("New_Guide_State", 7);
        Assert.False(Find("Canvas/TopDataWindow/Guide").activeSelf);

        int coins = 0;
        BroadcastCallBack onCoin = _objs => coins++;
        MsgCenter.AddMsg("Get_Coin", onCoin);
        // One fly of 44 coins raises Get_Coin twice. The listener is removed at once, so later
        // messages can't change the local counter.
        MsgCenter.SendMsg("Show_Fly_Coin", new Vector3(500, 900, 0), 44);
        MsgCenter.RemoveMsg("Get_Coin", onCoin);
        Assert.Equal(2, coins);
        Transform icon = Find("Canvas/TopDataWindow/FlyHelp/Icon1").transform;
        Vector3 target = Find("Canvas/TopDataWindow/BgCoin/ImgCoin").transform.position;
        float start = Vector3.Distance(icon.position, target);
        Assert.True(icon.gameObject.activeSelf);
        // After 0.3 s the first icon is over 100 units nearer the coin image; by 1.3 s it has
        // landed and been hidden.
        Host.Run(0.3f);
        Assert.True(Vector3.Distance(icon.position, target) < start - 100);
        Host.Run(1);
        Assert.False(icon.gameObject.activeSelf);
    }

    [Fact]
    public void TipSpendsDiamondsOrOpensShopWhenShort()
    {
        Tap("Canvas/TopPanel/TipBtn");
        // With plenty of diamonds a tap takes game.tipCost from the starting 10000.
        Assert.Equal(10000 - game.tipCost, CurrencyMgr.Instance.Diamond);

        // With only 5 diamonds nothing is spent, the shop opens and the tip line says why.
        CurrencyMgr.Instance.Diamond = 5;
        Tap("Canvas/TopPanel/TipBtn");
        Assert.Equal(5, CurrencyMgr.Instance.Diamond);
        Assert.True(Find("Canvas/ShopWindow").activeSelf);
        Assert.Equal("Not enough diamonds", TextAt("Canvas/TopDataWindow/Tip"));
    }

    [Fact]
    public void DoubleButtonStartsCountingX2BoostAfterAd()
    {
        // The tap starts x2 at once with a five-minute counter. After 2.05 s both the button
        // counter and the boost button read 04:58.
        Tap("Canvas/TopPanel/DoubleBtn");
        Assert.Equal(2f, BoostMgr.Instance.GetTotalMul());
        Assert.Equal("05:00", TextAt("Canvas/TopPanel/DoubleBtn/Counter/Num"));
        Host.Run(2.05f);
        Assert.Equal("04:58", TextAt("Canvas/TopPanel/DoubleBtn/Counter/Num"));
        Assert.Equal("04:58", TextAt("Canvas/TopPanel/BoostBtn/Num"));
    }

    [Fact]
    public void X2BoostDoublesAllFactoryIncome()
    {
        // Income over 65 s is measured against the 10000 start. The wallet is then reset and the
        // game restarted, and the same 65 s runs again under x2. Because GameTest seeds Random
        // with 1 on each start, the second run must pay exactly twice.
        Host.Run(65);
        double plain = CurrencyMgr.Instance.Gold - 10000;
        Assert.True(plain > 0);
        CurrencyMgr.Instance.Gold = 10000;
        Restart();
        Tap("Canvas/TopPanel/DoubleBtn");
        Host.Run(65);
        Assert.Equal(2 * plain, CurrencyMgr.Instance.Gold - 10000);
    }

    [Fact]
    public void BoostCountsDownToZeroAndMultipliesRunningBoosts()
    {
        // As in a new process, the manager is made afresh: before any fly reward, boosts multiply from 1.
        BoostMgr.Instance.Clear();
        // Nulls the static _instance of Singleton<BoostMgr> by reflection, so the next
        // BoostMgr.Instance builds a new manager.
        typeof(Singleton<BoostMgr>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        BoostMgr boost = BoostMgr.Instance;
        boost.Init();
        Assert.Equal(1f, boost.GetTotalMul());
        // AddBoost(3) starts the 900 s Work boost worth 1.33, and AddTime gives x2 for 2 s, so the
        // product is 2 x 1.33 = 2.66.
        boost.AddBoost(3);
        boost.AddTime(BoostType.Boost_x2, 2);
        Assert.Equal(2f * 1.33f, boost.GetTotalMul(), 3);
        Assert.Contains("Faster work", boost.GetBoostMulDes());
        Assert.Contains("Gold X2", boost.GetBoostMulDes());

        // After 3.1 s the 2 s x2 timer has ended and reset to 0, while Work stands at 900 - 3 =
        // 897. That leaves 1.33.
        Host.Run(3.1f);
        Assert.False(boost.GetTimer(BoostType.Boost_x2).inUse);
        Assert.Equal(0, boost.GetTimer(BoostType.Boost_x2).TotalTime);
        Assert.Equal(897, boost.GetTimer(BoostType.Work).TotalTime);
        Assert.Equal(1.33f, boost.GetTotalMul(), 3);

        // SetTotalMul adds a fly reward of 3 to 6 times on top of 1.33. The BOOST_HIDE_FLY_REWARD
        // notification takes it off again.
        boost.SetTotalMul();
        Assert.InRange(boost.GetTotalMul(), 3 * 1.33f, 6 * 1.33f);
        Assert.Contains("Fly reward", boost.GetBoostMulDes());
        Facade.SendNotification(MsgDefine.BOOST_HIDE_FLY_REWARD);
        Assert.Equal(1.33f, boost.GetTotalMul(), 3);
    }

    [Fact]
    public void RunningBoostSurvivesRestartLessTheTimeAway()
    {
        // AddBoost(2) starts Doller: x2 for 300 s, still running after Restart with at most a
        // second lost.
        BoostMgr.Instance.AddBoost(2);
        Restart();
        Assert.Equal(2f, BoostMgr.Instance.GetTotalMul());
        Assert.InRange(BoostMgr.Instance.GetTimer(BoostType.Doller).TotalTime, 299, 300);

        BoostMgr.Instance.Clear();
        // A save time 120 s back under BoostLastTime_Doller makes Init take the time away off the
        // timer: 300 - 120 = 180.
        PlayerPrefs.SetString("BoostLastTime_Doller", (TimeHelper.GetNowTimeStampByBJ() - 120).ToString());
        BoostMgr.Instance.Init();
        Assert.InRange(BoostMgr.Instance.GetTimer(BoostType.Doller).TotalTime, 179, 180);
    }

    [Fact]
    public void BestScoreFollowsScoreAndSurvivesRestart()
    {
        // The best score keeps the highest value set, 5, and not the last, 3. After Restart the
        // score starts at 0 but the best is loaded.
        ScoreMgr.Instance.Score = 5;
        ScoreMgr.Instance.Score = 3;
        Assert.Equal(5, ScoreMgr.Instance.BestScore);
        Restart();
        Assert.Equal(0, ScoreMgr.Instance.Score);
        Assert.Equal(5, ScoreMgr.Instance.BestScore);
    }
}
