/*
 * Checks the factory through its panel buttons and the world line. The constructor takes off the
 * fly reward, so income runs at x1. Each test then sets gold, taps panel paths or calls
 * FactoryInfo directly, advances simulated time, and compares gold, levels, costs and labels.
 * Figures such as 20 gold a sale, a first upgrade at 22 or a floor unlock at 1000 are fixed by the
 * game's data and by the seed GameTest sets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FactoryTests : GameTest
{
    private const string PANEL = "Canvas/FactoryPanel/";

    public FactoryTests()
    {
        // No fly reward running: income x1.
        Facade.SendNotification(MsgDefine.BOOST_HIDE_FLY_REWARD);
    }

    [Fact]
    public void FactoryHasTheWorldsFloorsAndSellsTheirGainEveryCreateTime()
    {
        FactoryInfo info = game.factoryInfo;
        // The world's factory lists floors with indexes 1 to 4, and one of them is unlocked at the
        // start.
        Assert.Equal(new[] { 1, 2, 3, 4 }, info.InfoList.Select(f => f.refFloor.Index));
        Assert.Equal(1, info.GetUnlockCount());
        CurrencyMgr.Instance.Gold = 0;
        // A sale falls between 2.9 s and 3.6 s of run time and pays the start gain of 20.
        Host.Run(2.9f);
        Assert.Equal(0, CurrencyMgr.Instance.Gold);
        Host.Run(0.7f);
        Assert.Equal(20, CurrencyMgr.Instance.Gold);

        // With a fly reward on and 1000 gold, one factory upgrade raises the gain by 10%.
        // GetAllGain is then 20 x 1.1 x the current total multiplier.
        BoostMgr.Instance.SetTotalMul();
        CurrencyMgr.Instance.Gold = 1000;
        Tap(PANEL + "Factory/Upgrade");
        Assert.Equal(20 * 1.1 * BoostMgr.Instance.GetTotalMul(), info.GetAllGain(), 3);
    }

    [Fact]
    public void StartCapitalCostRisesUpToMaxLevelAndIsKept()
    {
        CurrencyMgr.Instance.Gold = 1e9;
        double cost = 0;
        // With 1e9 gold the loop taps upgrade until StartLevel reaches 20, checking that each cost
        // is above the one before.
        while (game.factoryInfo.StartLevel < 20)
        {
            Assert.True(game.factoryInfo.GetStartUpgradeCost() > cost);
            cost = game.factoryInfo.GetStartUpgradeCost();
            Tap(PANEL + "Factory/Upgrade");
        }
        double gold = CurrencyMgr.Instance.Gold;
        // At level 20 a tap charges nothing and shows the max-level tip; the level is saved across
        // Restart.
        Tap(PANEL + "Factory/Upgrade");
        Assert.Equal(gold, CurrencyMgr.Instance.Gold);
        Assert.Equal("Max level reached", TextAt("Canvas/TopDataWindow/Tip"));

        Restart();
        Assert.Equal(20, game.factoryInfo.StartLevel);
    }

    [Fact]
    public void FactoryUpgradeButtonPaysOrRefuses()
    {
        // Level 1 to 2 costs 22 (50 to 28), and the next costs 33. With 28 gold the second tap is
        // refused and the level stays 2.
        Assert.Equal("22", TextAt(PANEL + "Factory/Upgrade/Cost"));
        CurrencyMgr.Instance.Gold = 50;
        Tap(PANEL + "Factory/Upgrade");
        Assert.Equal(28, CurrencyMgr.Instance.Gold);
        Assert.Equal("LV.2", TextAt(PANEL + "Factory/Icon/Level"));
        Assert.Equal("33", TextAt(PANEL + "Factory/Upgrade/Cost"));

        Tap(PANEL + "Factory/Upgrade");
        Assert.Equal(28, CurrencyMgr.Instance.Gold);
        Assert.Equal(2, game.factoryInfo.StartLevel);
        Assert.Equal("Not enough gold", TextAt("Canvas/TopDataWindow/Tip"));
    }

    [Fact]
    public void FloorUnlockButtonBuysTheNextFloor()
    {
        // The floor 1 unlock costs 1000. At 999 nothing is paid or unlocked, and
        // CheckRestaurantCanUnlock stays false.
        CurrencyMgr.Instance.Gold = 999;
        Tap(PANEL + "Floor1/LockUI/Unlock");
        Assert.Equal(999, CurrencyMgr.Instance.Gold);
        Assert.False(Find(PANEL + "Floor1/UpgradeUI").activeSelf);
        Assert.False(game.factoryInfo.CheckRestaurantCanUnlock());

        CurrencyMgr.Instance.Gold = 1000;
        // At exactly 1000 the unlock takes all of it. It shows floor 1's upgrade cost of 1150 and
        // floor 2's lock at 10000, and it turns on world floor object 1.
        Tap(PANEL + "Floor1/LockUI/Unlock");
        Assert.Equal(0, CurrencyMgr.Instance.Gold);
        Assert.Equal("1150", TextAt(PANEL + "Floor1/UpgradeUI/Upgrade/Cost"));
        Assert.False(Find(PANEL + "Floor1/LockUI").activeSelf);
        Assert.Equal("10000", TextAt(PANEL + "Floor2/LockUI/Unlock/Cost"));
        Assert.True(Find("World/Factory/Floors/1").activeSelf);
        Assert.True(game.factoryInfo.CheckRestaurantCanUnlock());

        // Two more unlocks reach the maximum, after which none of panel floors 0 to 3 shows its
        // lock.
        CurrencyMgr.Instance.Gold = 1e6;
        Tap(PANEL + "Floor2/LockUI/Unlock");
        Tap(PANEL + "Floor3/LockUI/Unlock");
        Assert.True(game.factoryInfo.CheckUnlockMax());
        Assert.DoesNotContain(Enumerable.Range(0, 4), i => Find(PANEL + "Floor" + i + "/LockUI").activeSelf);
    }

    [Fact]
    public void FloorUpgradeButtonPaysOrRefuses()
    {
        CurrencyMgr.Instance.Gold = 200;
        // A floor 0 upgrade costs 115 (200 to 85). The next costs 132, more than the 85 left, so
        // the second tap is refused.
        Tap(PANEL + "Floor0/UpgradeUI/Upgrade");
        Assert.Equal(85, CurrencyMgr.Instance.Gold);
        Assert.Equal("2", TextAt(PANEL + "Floor0/UpgradeUI/Icon/Level"));
        Assert.Equal("132", TextAt(PANEL + "Floor0/UpgradeUI/Upgrade/Cost"));

        Tap(PANEL + "Floor0/UpgradeUI/Upgrade");
        Assert.Equal(85, CurrencyMgr.Instance.Gold);
        Assert.Equal(2, game.factoryInfo.InfoList[0].level);
    }

    [Fact]
    public void BeltCountsUpToMaxAndServesWaitingWorkersInOrder()
    {
        // Two cooks at an open restaurant.
        PlayerPrefs.SetInt("RESTAURANT_UNLOCK_0", 1);
        PlayerPrefs.SetInt("Staff_WORKER_COUNT_0", 2);
        // The keys are saved before Restart, so the new game loads them.
        Restart();
        FactoryInfo info = game.factoryInfo;
        for (int i = 0; i < BeltInfo.MAX_COUNT; i++)
        {
            // Each call adds one raw piece: rawCount reaches MAX_COUNT. At that point
            // CheckSaveMax(false) is still false and CheckSaveMax(true) is true.
            info.AddSaveCapacity(false, game.transform);
        }
        Assert.False(info.CheckSaveMax(false));
        Assert.True(info.CheckSaveMax(true));
        WorkerProxy[] cooks = Object.FindObjectsOfType<WorkerProxy>().Where(w => w.name == "Worker").ToArray();
        WorkerProxy first = cooks[0];
        WorkerProxy second = cooks[1];
        // Both workers named Worker take one capacity slot and queue in the order first, then
        // second.
        first.AddCapacity(true);
        second.AddCapacity(true);
        info.AddWait(false, first, null);
        info.AddWait(false, second, null);

        // Each CheckRawWait serves one piece to the head of the queue: that worker's curCapacity
        // drops to 0 and rawCount drops by one. After the second call CheckSaveMax(false) turns
        // true.
        info.CheckRawWait();
        Assert.Equal(new[] { 0, 1 }, new[] { first.curCapacity, second.curCapacity });
        Assert.Equal(BeltInfo.MAX_COUNT - 1, info.beltInfo.rawCount);
        info.CheckRawWait();
        Assert.Equal(0, second.curCapacity);
        Assert.True(info.CheckSaveMax(false));
    }

    [Fact]
    public void LineCarriesPiecesLegByLegAndSellsThem()
    {
        CurrencyMgr.Instance.Gold = 0;
        Transform line = Find("World/Factory/Line").transform;
        Host.Run(3.6f);
        Assert.Equal(20, CurrencyMgr.Instance.Gold);
        // After 3.6 s a pooled ProductionProxy(Clone) piece is on the line; 0.7 s later it is
        // within 0.5 units of the line's first point.
        Transform piece = line.Find("ProductionProxy(Clone)");
        Host.Run(0.7f);
        Assert.True(Vector3.Distance(line.Find("Points/0").localPosition, piece.localPosition) < 0.5f);
        Host.Run(2.2f);
        Transform rotator = line.Find("Rank/M-1-Left");
        // The later check needs |dot| below 0.9, which since dot = cos(angle / 2) means a turn of
        // more than about 52 degrees; a 76 degree turn gives about 0.79.
        Quaternion turned = rotator.localRotation;
        Host.Run(0.5f);
        // Spinning at (30, 0, 150) degrees a second, it turns some 76 degrees in half a second.
        Assert.InRange(Quaternion.Dot(turned, rotator.localRotation), -0.9f, 0.9f);

        // The first piece starts with no gain, the second with 3 x the start gain; each cooks at the end.
        Host.Run(4.1f);
        // That is 120 in all by 10.9 s of run time.
        Assert.Equal(3 * 20 + 3 * 20, CurrencyMgr.Instance.Gold);
        Assert.Equal(1, ManufacturingManagers.current.productionCount);

        // A cooked piece back from the pool sets off afresh, and its next trip pays again.
        Host.Run(3);
        // Three more seconds add one 20 sale and 3 x 20 from the returned piece's trip: 120 + 20 +
        // 60 = 200.
        Assert.Equal(120 + 20 + 3 * 20, CurrencyMgr.Instance.Gold);
    }
}
