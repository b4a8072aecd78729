/*
 * Exercises trucks and their delivery workers through the UI paths under TRUCK, ROW and WINDOW.
 * OpenTruck subscribes to ClickUpgrade for the length of one tap to catch the TruckInfo the button
 * sends, so tests can then call Upgrade, GetSpace and CheckMax directly. Deliver first detaches
 * the factory's createAction from the serving line, so only the pieces the test adds reach it.
 * AssertTip compares the tip bar with the localized text for a MsgType.
 */
using I2.Loc;
using UnityEngine;
using Xunit;

public class TruckTests : GameTest
{
    private const string TRUCK = "World/Trucks/Truck/";
    private const string ROW = "Canvas/TopDataWindow/TopInfo/Top/CarContent/CarLayout/Scroll View/Viewport/Content/";
    private const string WINDOW = "Canvas/TruckWindow/Root/";

    /// <summary>
    /// Taps the truck's upgrade button and returns the TruckInfo it hands to the window.
    /// </summary>
    private static TruckInfo OpenTruck(int index)
    {
        TruckInfo info = null;
        // Broadcast arguments arrive as an object array, and the first element is the TruckInfo.
        BroadcastCallBack catchInfo = objs => info = (TruckInfo)objs[0];
        MsgCenter.AddMsg(FSMsgType.ClickUpgrade, catchInfo);
        Tap(TRUCK + index + "/Unlock/BtnUpgrade");
        // The same delegate instance is removed, so no handler is left behind for later taps.
        MsgCenter.RemoveMsg(FSMsgType.ClickUpgrade, catchInfo);
        return info;
    }

    /// <summary>
    /// Unhooks the factory, then hands the serving line that many pieces.
    /// </summary>
    private void Deliver(int count)
    {
        // In C#, removing a delegate that is not attached does nothing, so Deliver can be called
        // more than once in a test.
        game.factoryInfo.createAction -= ServingManagers.current.AddGoods;
        for (int i = 0; i < count; i++)
        {
            ServingManagers.current.AddGoods();
        }
    }

    private static void AssertTip(MsgType type)
    {
        // The enum member's name serves as the localization key.
        Assert.Equal(LocalizationManager.GetTranslation(type.ToString()), TextAt("Canvas/TopDataWindow/Tip"));
    }

    [Fact]
    public void LockedTruckIsBoughtAndKeepsStateAndLevelAfterRestart()
    {
        Host.Run(0.5f);
        Assert.Equal("2000", TextAt(TRUCK + "1/Lock/BtnUnlock/Cost"));
        CurrencyMgr.Instance.Gold = 1999;
        // One gold short: the tip shows NoMoney and the lock overlay stays.
        Tap(TRUCK + "1/Lock/BtnUnlock");
        AssertTip(MsgType.NoMoney);
        Assert.True(Find(TRUCK + "1/Lock").activeSelf);

        CurrencyMgr.Instance.Gold = 5000;
        Tap(TRUCK + "1/Lock/BtnUnlock");
        // 5000 − 2000 = 3000 after the purchase.
        Assert.Equal(3000, CurrencyMgr.Instance.Gold);
        Assert.False(Find(TRUCK + "1/Lock").activeSelf);
        TruckInfo info = OpenTruck(1);
        Assert.True(Find("Canvas/TruckWindow").activeSelf);
        Assert.Equal(1, info.truckIndex);
        // Buying truck 1 adds a second delivery worker to the queue.
        Assert.Equal(2, ServingManagers.current.workerQueue.Count);
        info.Upgrade();

        // After Restart the truck is still unlocked, the level set by the Upgrade call above is
        // shown, and the worker queue is rebuilt at 2.
        Restart();
        Assert.True(Find(TRUCK + "1/Unlock").activeSelf);
        Assert.Equal("Level 2", TextAt(ROW + "2/LevelTxt"));
        Assert.Equal(2, ServingManagers.current.workerQueue.Count);
    }

    [Fact]
    public void WorldChangeBuildsThatWorldsTrucksAndDropsTheOldOnes()
    {
        CurrencyMgr.Instance.Gold = 5000;
        Tap(TRUCK + "1/Lock/BtnUnlock");
        // Levels world 0's first row so that world 1's row can be seen starting again at Level 1.
        Tap(ROW + "1/PayContent");
        game.ChangeWorld(1);
        Host.Run(0.5f);
        Assert.True(Find(TRUCK + "1/Lock").activeSelf);
        Assert.Equal("Level 1", TextAt(ROW + "1/LevelTxt"));
        // World 1 starts with a single delivery worker.
        Assert.Single(ServingManagers.current.workerQueue);
        CurrencyMgr.Instance.Gold = 1000;
        Tap(ROW + "1/PayContent");
        // 1000 − 100 = 900, because world 1's first row costs 100 at Level 1.
        Assert.Equal(900, CurrencyMgr.Instance.Gold);
        // The old world's truck buttons are unbound: a tap buys this world's truck once.
        CurrencyMgr.Instance.Gold = 5000;
        Tap(TRUCK + "1/Lock/BtnUnlock");
        // A single charge of 2000 and no NoMoney tip show that only one unlock handler ran.
        Assert.Equal(3000, CurrencyMgr.Instance.Gold);
        Assert.NotEqual(LocalizationManager.GetTranslation(MsgType.NoMoney.ToString()), TextAt("Canvas/TopDataWindow/Tip"));
    }

    [Fact]
    public void TruckWindowUpgradesAndRefusesAtMaxOrShortOfMoney()
    {
        // A very large wallet keeps gold from limiting the first upgrade.
        CurrencyMgr.Instance.Gold = 1e9;
        TruckInfo info = OpenTruck(0);
        Assert.Equal("Lv1", TextAt(WINDOW + "Level"));
        Assert.Equal("100", TextAt(WINDOW + "BtnUpgrade/Cost"));
        Tap(WINDOW + "BtnUpgrade");
        Assert.Equal(1e9 - 100, CurrencyMgr.Instance.Gold);
        Assert.Equal(2, info.Level);
        // The window closes itself within a second after an upgrade.
        Host.Run(1);
        Assert.False(Find("Canvas/TruckWindow").activeSelf);

        OpenTruck(0);
        CurrencyMgr.Instance.Gold = 0;
        Tap(WINDOW + "BtnUpgrade");
        AssertTip(MsgType.NoMoney);
        Assert.Equal(2, info.Level);

        CurrencyMgr.Instance.Gold = 1e9;
        // Upgrades directly up to level 19; the row tap below then reaches 20, the maximum, so the
        // window's button must refuse without charging.
        while (info.Level < 19)
        {
            info.Upgrade();
        }
        Tap(WINDOW + "BtnClose");
        Host.Run(1);
        OpenTruck(0);
        Tap(ROW + "1/PayContent");
        Assert.True(info.CheckMax());
        double gold = CurrencyMgr.Instance.Gold;
        Tap(WINDOW + "BtnUpgrade");
        AssertTip(MsgType.LevelMax);
        Assert.Equal(20, info.Level);
        Assert.Equal(gold, CurrencyMgr.Instance.Gold);
    }

    [Fact]
    public void DeliveryWorkerFliesToItsTruckWhichDrivesOutFullAndComesBack()
    {
        WorkerProxy worker = ServingManagers.current.workerQueue[0];
        TruckInfo info = OpenTruck(0);
        Vector3 setPoint = Vector3.zero;
        // Records the worker's position when the truck refreshes while the worker is in FINISH,
        // which should be the truck's submit point.
        info.refreshAction += () => { if (worker.state == WorkerState.FINISH) setPoint = worker.transform.position; };
        // The factory's pieces load the worker; full, it goes up.
        for (int i = 0; i < 3000 && worker.state != WorkerState.UP; i++)
        {
            // At most 300 simulated seconds in 0.1 s steps, stopping as soon as the state is UP.
            Host.Tick(0.1f);
        }
        Assert.Equal(5, worker.curCapacity);
        Assert.Equal(WorkerState.UP, worker.state);
        // After 30 s the worker is moving at height, above 12 in y.
        Host.Run(30);
        Assert.Equal(WorkerState.MOVEING, worker.state);
        Assert.True(worker.transform.position.y > 12);

        Host.Run(31);
        // Once the worker has handed over, the truck holds a full load with no space left and
        // refuses submissions until it has driven out and back.
        Assert.Equal(Find(TRUCK + "0/SubmitPoint").transform.position, setPoint);
        Assert.Equal(0, worker.curCapacity);
        Assert.Equal(0, info.GetSpace());
        Assert.False(info.canSubmit);
        // Five seconds later the truck is empty again, with its model back at z 0.
        Host.Run(5);
        Assert.Equal(5, info.GetSpace());
        Assert.True(info.canSubmit);
        Assert.Equal(0, Find(TRUCK + "0/Unlock/ModelRoot").transform.localPosition.z);
        Host.Run(60);
        Assert.Equal(WorkerState.IDLE, worker.state);
    }

    [Fact]
    public void WorkerWaitsAtAFullTruckUntilItComesBack()
    {
        Host.Run(0.5f);
        WorkerProxy worker = ServingManagers.current.workerQueue[0];
        TruckInfo info = OpenTruck(0);
        // The upgrade raises the truck's capacity above the worker's load of 5, so it has space
        // left after the first round.
        info.Upgrade();
        Deliver(5);
        Host.Run(125);
        // One space is left, so the next 5 pieces leave 4 on the worker, which waits in FINISH.
        Assert.Equal(1, info.GetSpace());
        Deliver(5);
        Host.Run(61);
        // The worker keeps its 4 pieces until the truck returns, then hands them over and leaves 2
        // spaces.
        Assert.Equal(4, worker.curCapacity);
        Assert.Equal(WorkerState.FINISH, worker.state);
        Host.Run(5);
        Assert.Equal(0, worker.curCapacity);
        Assert.Equal(2, info.GetSpace());
    }

    [Fact]
    public void HelperHandsAppearWhenTheirUpgradesAreOwned()
    {
        foreach (UpgradeInfo upgrade in UpgradeMgr.Instance.GetInfoList(UsingType.Worker))
        {
            // 3004 and 8243 give the first hand, 3049 and 8247 the second.
            if (upgrade.refUpgrade.Index > 3000)
            {
                upgrade.Upgrade(true);
            }
        }
        Host.Run(0.5f);
        Transform hands = Find("World/Trucks/HandRoot").transform;
        // One hand is present at first; a delivery adds a second one, and the next delivery hides
        // it again.
        Assert.Equal(1, hands.childCount);
        Deliver(1);
        Assert.Equal(2, hands.childCount);
        Assert.True(hands.GetChild(1).gameObject.activeSelf);
        Deliver(1);
        Assert.False(hands.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void WorkerRowLevelsUpOrShakesAndArrowsFollowTheTier()
    {
        Host.Run(0.5f);
        Assert.Equal("100", TextAt(ROW + "1/PayContent/Cost"));
        // 50 is short of the 100 cost, so the tap shakes the button instead of raising the level.
        CurrencyMgr.Instance.Gold = 50;
        GameObject pay = Find(ROW + "1/PayContent");
        Vector3 pos = pay.transform.localPosition;
        Tap(ROW + "1/PayContent");
        Assert.Equal("Level 1", TextAt(ROW + "1/LevelTxt"));
        Host.Run(0.3f);
        // Mid-shake the button has moved, and after a further second it is back at its rest
        // position, fully opaque.
        Assert.NotEqual(pos, pay.transform.localPosition);
        Host.Run(1);
        Assert.Equal(pos, pay.transform.localPosition);
        Assert.Equal(1f, pay.GetComponent<UnityEngine.UI.Image>().color.a);

        CurrencyMgr.Instance.Gold = 1e9;
        for (int i = 0; i < 4; i++)
        {
            Tap(ROW + "1/PayContent");
        }
        Assert.Equal("Level 5", TextAt(ROW + "1/LevelTxt"));
        // Each level costs 1.2 times the previous one, rounded: 100, 120, 144, then 173 from
        // 172.8.
        Assert.Equal(1e9 - 100 - 120 - 144 - 173, CurrencyMgr.Instance.Gold);
        Transform arrows = Find(ROW + "1/PayContent/arrow-up").transform;
        // At level 5 the arrow row shows two arrows, the second one using Arrow2Icon.
        Assert.Equal(2, arrows.childCount);
        Assert.Equal("Arrow2Icon", arrows.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite.name);

        // At max level the row shows "Max" and a tap does nothing.
        for (int i = 5; i < 20; i++)
        {
            Tap(ROW + "1/PayContent");
        }
        Assert.Equal("Max", TextAt(ROW + "1/PayContent/Cost"));
        ParticleSystem fx = Find(ROW + "1/upgradeFX").GetComponent<ParticleSystem>();
        // The effect is stopped first, so the check below shows that a tap at max does not start
        // it again.
        fx.Stop();
        double gold = CurrencyMgr.Instance.Gold;
        Tap(ROW + "1/PayContent");
        Assert.Equal("Level 20", TextAt(ROW + "1/LevelTxt"));
        Assert.False(fx.isEmitting);
        Assert.Equal(gold, CurrencyMgr.Instance.Gold);
    }
}
