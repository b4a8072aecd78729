/*
 * Checks the upgrade and mission data held by UpgradeMgr and MissionMgr and the windows that show
 * them. Cooks is the first Worker upgrade, index 26. Rows and Slots are the path prefixes of the
 * upgrade window's worker rows and of the mission panel slots.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpgradeTests : GameTest
{
    private const string Rows = "Canvas/UpgradeWindow/Root/UpgradeRoot/Mask/WorkerRoot/";
    private const string Slots = "Canvas/MissionPanel/MissionRoot/";

    private static UpgradeInfo Cooks
    {
        // Looked up from the manager on each access, so it still refers to live data after
        // Restart.
        get { return UpgradeMgr.Instance.GetInfoList(UsingType.Worker)[0]; }
    }

    [Fact]
    public void UpgradesComeFromTableAndFeedStaffCountsAfterRestart()
    {
        // The upgrade lists follow the table's order, which the index sequences check.
        Assert.Equal(new[] { 26, 3004, 8243, 3049, 8247 }, UpgradeMgr.Instance.GetInfoList(UsingType.Worker).Select(i => i.refUpgrade.Index));
        Assert.Equal(new[] { 27 }, UpgradeMgr.Instance.GetInfoList(UsingType.Waiter).Select(i => i.refUpgrade.Index));

        Cooks.Upgrade(false);
        Cooks.Upgrade(false);

        // Two levels give a Count value of 1, and the worker count follows at one more than that
        // value.
        Assert.Equal(1f, UpgradeMgr.Instance.GetValue(UsingType.Worker, UpgradeType.Count));
        Assert.Equal(2, WorkerMgr.Instance.WorkerCount);
        // The level is still 2 after Restart, read back through the upgrade's index.
        Restart();
        Assert.Equal(2, UpgradeMgr.Instance.GetLevel(26));
    }

    [Fact]
    public void CostAndValueFollowCurvesAndStaffCapGrowsPerWorld()
    {
        UpgradeInfo hand = UpgradeMgr.Instance.GetInfoList(UsingType.Worker)[1];
        for (int i = 0; i < 5; i++)
        {
            Cooks.Upgrade(false);
        }
        // The cost grows by a factor of 1.3 per level from 100: five levels give 100 × 1.3⁵ ≈
        // 371.29, compared to 6 decimals. The value rises by 0.5 per level, reaching 2.5.
        Assert.Equal(100 * System.Math.Pow(1.3, 5), Cooks.GetCost(), 6);
        Assert.Equal(2.5f, Cooks.GetValue());
        for (int i = 0; i < 10; i++)
        {
            hand.Upgrade(true);
        }
        // Ten levels fill the hand's percent to 1, yet CheckMax still reports false.
        Assert.False(hand.CheckMax());
        Assert.Equal(1f, hand.GetPercent());

        Assert.False(Cooks.CheckMax());
        game.AtWorld = 1;
        // The cap depends on the current world: the same cook level is under the cap in world 0
        // but counts as max in world 1.
        Assert.True(Cooks.CheckMax());
    }

    [Fact]
    public void WindowOpensOnWorkerTabUpgradesWithGoldOrAdAndCloses()
    {
        Tap("Canvas/TopDataWindow/Bottom/Worker");
        Host.Run(1);
        // The window opens on the worker tab, with the waiter rows hidden and the root fully faded
        // in.
        Assert.True(Find(Rows + "26").activeInHierarchy);
        Assert.False(Find("Canvas/UpgradeWindow/Root/UpgradeRoot/Mask/WaiterRoot").activeSelf);
        Assert.Equal(1f, Find("Canvas/UpgradeWindow/Root").GetComponent<Image>().color.a);
        Assert.Equal("100", TextAt(Rows + "26/BtnUpgrade/Cost"));

        // 50 is short of 100, so neither the level nor the wallet changes.
        CurrencyMgr.Instance.Gold = 50;
        Tap(Rows + "26/BtnUpgrade");
        Assert.Equal("Lv0", TextAt(Rows + "26/Level"));
        Assert.Equal(50, CurrencyMgr.Instance.Gold);

        CurrencyMgr.Instance.Gold = 1000;
        Tap(Rows + "26/BtnUpgrade");
        Assert.Equal("Lv1", TextAt(Rows + "26/Level"));
        Assert.Equal("0.5", TextAt(Rows + "26/Value"));
        Assert.Equal(900, CurrencyMgr.Instance.Gold);

        // The ad button grants a level without gold and hides after it is used.
        Tap(Rows + "26/BtnAD");
        Assert.Equal("Lv2", TextAt(Rows + "26/Level"));
        Assert.Equal(900, CurrencyMgr.Instance.Gold);
        Assert.False(Find(Rows + "26/BtnAD").activeSelf);

        Tap("Canvas/UpgradeWindow/Root/BtnClose");
        Host.Run(1);
        Assert.False(UpgradeWindow.GetInstance().IsOpen);
    }

    [Fact]
    public void MissionsCountActionsAndNextTakesClaimedSlotAfterRestart()
    {
        // The three slots start with missions 1, 2 and 3.
        Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 3).Select(i => MissionMgr.Instance.GetPlaceMission(i).refMission.Index));
        Cooks.Upgrade(false);
        // Rate missions and count missions take separate calls; slot 0 reaches its target, slot 1
        // is untouched, and slot 2 counts the cook upgrade above.
        MissionMgr.Instance.CheckAddMissionRate(MissionType.UnlockLine, 2);
        MissionMgr.Instance.CheckAddMissionCount(MissionType.Sell, 5);
        Assert.True(MissionMgr.Instance.GetPlaceMission(0).CheckArriveTarget());
        Assert.Equal(0, MissionMgr.Instance.GetPlaceMission(1).CurCount);
        Assert.Equal(1, MissionMgr.Instance.GetPlaceMission(2).CurCount);

        MissionInfo first = MissionMgr.Instance.GetPlaceMission(0);
        first.GetGain();
        first.Finish();
        // Finishing slot 0 fills it with the next mission from the table, index 4.
        Assert.Equal(4, MissionMgr.Instance.GetPlaceMission(0).refMission.Index);

        Restart();
        // After Restart, slot 0's new mission counts the UpgradeCar event, slot 2 keeps its saved
        // count of 1, and the finished count is kept as 1.
        MissionMgr.Instance.CheckAddMissionCount(MissionType.UpgradeCar, 1);
        Assert.Equal(1, MissionMgr.Instance.GetFinishCount());
        Assert.Equal(1, MissionMgr.Instance.GetPlaceMission(0).CurCount);
        Assert.Equal(1, MissionMgr.Instance.GetPlaceMission(2).CurCount);
        Assert.Equal("1/2", TextAt(Slots + "Mission1/Rate"));
    }

    [Fact]
    public void PanelShowsProgressAndClaimsFromGetButton()
    {
        double diamond = CurrencyMgr.Instance.Diamond;
        Assert.Equal("Upgrade the workers", TextAt(Slots + "Mission3/Desc"));
        // Tapping Get before the target is met claims nothing, so the stars stay at 0/6.
        Tap(Slots + "Mission3/BtnGet");
        Assert.Equal("0/6", TextAt("Canvas/MissionPanel/StarRate"));

        MissionMgr.Instance.CheckAddMissionCount(MissionType.UpgradeWorker, 3);
        Assert.Equal("3/3", TextAt(Slots + "Mission3/Rate"));
        Assert.True(Find(Slots + "Mission3/Finish").activeSelf);
        Tap(Slots + "Mission3/BtnGet");

        // Claiming pays 3 diamonds and adds a star, and the slot takes the next mission at 0/2.
        Assert.Equal(diamond + 3, CurrencyMgr.Instance.Diamond);
        Assert.Equal("Upgrade a truck", TextAt(Slots + "Mission3/Desc"));
        Assert.Equal("0/2", TextAt(Slots + "Mission3/Rate"));
        Assert.Equal("1/6", TextAt("Canvas/MissionPanel/StarRate"));
    }

    [Fact]
    public void SlotsEmptyWhenTableRunsOut()
    {
        for (int n = 0; n < 6; n++)
        {
            // Each pass finishes the first non-null slot; six finishes use up the table, so every
            // slot turns null and the finish hint appears.
            MissionInfo info = Enumerable.Range(0, 3).Select(MissionMgr.Instance.GetPlaceMission).First(m => m != null);
            info.AddCount(info.refMission.TargetNum);
            info.Finish();
        }
        Assert.All(Enumerable.Range(0, 3), i => Assert.Null(MissionMgr.Instance.GetPlaceMission(i)));
        Assert.Equal("6/6", TextAt("Canvas/MissionPanel/StarRate"));
        Assert.True(Find("Canvas/MissionPanel/FinishHint").activeSelf);
    }
}
