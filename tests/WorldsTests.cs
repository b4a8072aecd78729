/*
 * Covers buying and switching worlds, the shop, the pause and settings windows, and the camera.
 * Each world keeps its own wallet and factory, so switching shows world 1's gold and floors. The
 * camera checks use LookPoint to find where the screen centre (540, 960) lands by raycast, and Dir
 * to reduce motion to a sign per axis, ignoring moves within 0.01.
 */
using Purchasing;
using UnityEngine;
using Xunit;

public class WorldsTests : GameTest
{
    private const string ROW1 = "Canvas/WorldWindow/Root/Content/1";

    private const string SHOP = "Canvas/ShopWindow/Root/Content/";

    [Fact]
    public void WorldListBuysAWorldWhenGoldSufficesAndSwitchesToIt()
    {
        Tap("Canvas/TopPanel/MapBtn");
        Assert.Equal("100000", TextAt(ROW1 + "/BtnBuy/Cost"));
        // With the starting 10000 gold the purchase is refused, and tapping the locked row does
        // not switch worlds.
        Tap(ROW1 + "/BtnBuy");
        Tap(ROW1);
        Assert.Equal(10000, CurrencyMgr.Instance.Gold);
        Assert.Equal(0, game.AtWorld);
        Assert.True(Find(ROW1 + "/BtnBuy").activeSelf);

        CurrencyMgr.Instance.Gold = 150000;
        Tap(ROW1 + "/BtnBuy");
        // 150000 − 100000 = 50000, and the window stays open after buying.
        Assert.Equal(50000, CurrencyMgr.Instance.Gold);
        Assert.False(Find(ROW1 + "/BtnBuy").activeSelf);
        Assert.True(WorldWindow.GetInstance().IsOpen);

        // A tap on an unlocked world switches to it: the wallet and the factory follow.
        Tap(ROW1);
        Assert.False(WorldWindow.GetInstance().IsOpen);
        Assert.Equal(1, game.AtWorld);
        Assert.Equal(10000, CurrencyMgr.Instance.Gold);
        // World 1's first floor uses floor table index 5, with its own upgrade cost.
        Assert.Equal(5, game.factoryInfo.InfoList[0].refFloor.Index);
        Assert.Equal("1150", TextAt("Canvas/FactoryPanel/Floor0/UpgradeUI/Upgrade/Cost"));

        // After Restart the purchase is kept, while world 2 is still for sale.
        Restart();
        Tap("Canvas/TopPanel/MapBtn");
        Assert.False(Find(ROW1 + "/BtnBuy").activeSelf);
        Assert.True(Find("Canvas/WorldWindow/Root/Content/2/BtnBuy").activeSelf);
    }

    [Fact]
    public void WorldChangeSendsTheLinesMovingPiecesBackSoTheirGainStaysBehind()
    {
        Host.Run(7);
        // After 7 s at least one uncooked piece carrying gain is on the line.
        Assert.Contains(Object.FindObjectsOfType<ProductionProxy>(), p => !p.isCooked && p.gain > 0);
        game.ChangeWorld(1);
        Host.Run(2);
        // The switch sends that piece back without paying out: world 1's wallet stays at 10000 and
        // its line starts empty.
        Assert.Equal(10000, CurrencyMgr.Instance.Gold);
        Assert.Equal(0, ManufacturingManagers.current.productionCount);
    }

    [Fact]
    public void ShopShowsEntriesAndUnpaidVipGrantsNothing()
    {
        ShopWindow.GetInstance().Open();
        Assert.Equal("$2.99", TextAt(SHOP + "1/Info1/Text1"));
        Assert.Equal("$0.00", TextAt(SHOP + "1/Info1/Text2"));
        Assert.False(Find(SHOP + "1/Info0").activeSelf);
        Assert.Equal("＋$5000", TextAt(SHOP + "2/Info0/Text"));
        Assert.Equal("＋100", TextAt(SHOP + "3/Info0/Text"));

        Tap(SHOP + "1");
        // Without payment the tap grants no VIP days, and the entry still shows the price.
        Assert.Equal(0, UserInfo.vipCardSurplus);
        Assert.Equal("$2.99", TextAt(SHOP + "1/Info1/Text1"));
    }

    [Fact]
    public void PaidVipCardAddsItsDaysAndTheEntryShowsDaysLeft()
    {
        // Store's test switch makes purchases succeed; the finally block resets it so other tests
        // see unpaid purchases.
        Store.SetPaidForTest(true);
        try
        {
            ShopWindow.GetInstance().Open();
            Tap(SHOP + "1");
            Assert.Equal(30, UserInfo.vipCardSurplus);
            Assert.Equal("30d", TextAt(SHOP + "1/Info1/Text1"));
        }
        finally
        {
            Store.SetPaidForTest(false);
        }
    }

    [Fact]
    public void PauseAndSettingWindowsOpenFromHudAndClose()
    {
        foreach (string name in new[] { "Pause", "Setting" })
        {
            Tap("Canvas/TopDataWindow/Bottom/" + name);
            Assert.True(Find("Canvas/" + name + "Window").activeSelf);
            Tap("Canvas/" + name + "Window/Root/BtnClose");
            Assert.False(Find("Canvas/" + name + "Window").activeSelf);
        }
        Assert.False(PauseWindow.GetInstance().IsOpen || SettingWindow.GetInstance().IsOpen);
    }

    [Fact]
    public void CameraFovFollowsAspectAndEdgePressPansWithinBordersUntilRelease()
    {
        Transform cam = Camera.main.transform;
        Assert.Equal(65f, Camera.main.fieldOfView);
        // A press, or a drag from the centre, near each edge pans toward it; the top-right corner stops.
        foreach ((float x, float y, int dx, int dz) in new[] { (30f, 960f, -1, 0), (1050f, 960f, 1, 0), (540f, 60f, 0, -1), (540f, 1860f, 0, 1), (1050f, 1860f, 0, 0) })
        {
            // Points 30 or 60 px from an edge of the 1080×1920 screen pan toward that edge; each
            // case runs twice, once as a press and once as a drag from the centre.
            foreach (bool drag in new[] { false, true })
            {
                Vector3 start = cam.position;
                if (drag)
                {
                    Host.Press(540, 960);
                    Host.Drag(x, y);
                }
                else
                {
                    Host.Press(x, y);
                }
                Host.Run(0.5f);
                Host.Release();
                // Compares only the direction of motion on x and z, so the speed of the pan does
                // not matter.
                Assert.Equal((dx, dz), (Dir(cam.position.x - start.x), Dir(cam.position.z - start.z)));
            }
        }

        // Holding the bottom-left corner for 20 s pans to the border: x is −15.5 and z is −3.82
        // lowered by 0.45 per unlocked floor, so 2 floors give −4.72.
        Host.Press(30, 60);
        Host.Run(20);
        Assert.Equal(-15.5f, LookPoint().x, 2);
        Assert.Equal(-3.82f - game.factoryInfo.GetUnlockCount() * 0.45f, LookPoint().z, 2);
        Host.Release();
        Vector3 stopped = cam.position;
        Host.Run(1);
        // Once released, the camera stays where it stopped.
        Assert.Equal(stopped, cam.position);

        // A taller 1080×2400 screen widens the field of view to 75 once the camera manager is
        // cleared and initialized again.
        Host.SetScreenSize(1080, 2400);
        CameraMgr.Instance.Clear();
        CameraMgr.Instance.Init();
        Assert.Equal(75f, Camera.main.fieldOfView);
    }

    [Fact]
    public void FloorUnlockLowersTheCamerasLowerBorder()
    {
        // Holding the bottom edge for 20 s settles the view on the lower border before the unlock.
        Host.Press(540, 60);
        Host.Run(20);
        float border = LookPoint().z;
        Tap("Canvas/FactoryPanel/Floor1/LockUI/Unlock");
        Host.Run(1);
        Assert.Equal(border - 0.45f, LookPoint().z, 2);
    }

    private static int Dir(float moved)
    {
        // Returns 1, −1 or 0; a move of 0.005 counts as no motion.
        return moved > 0.01f ? 1 : moved < -0.01f ? -1 : 0;
    }

    [Fact]
    public void CameraFocusGlidesToItsPointAndLookAtMovesAtOnce()
    {
        Facade.SendNotification(MsgDefine.CAMERA_FOCUS, new Vector3(5f, 0f, 8f));
        // A press held during the glide does not stop it: after 5 s the centre is within 0.01 of
        // the focus point.
        Host.Press(100, 100);
        Host.Run(5);
        Assert.True(Vector3.Distance(new Vector3(5f, 0f, 8f), LookPoint()) < 0.01f);
        Host.Release();

        // After GUIDE_FINISH, LOOK_AT moves the view with no ticks run.
        Facade.SendNotification(MsgDefine.CAMERA_GUIDE_FINISH);
        Facade.SendNotification(MsgDefine.CAMERA_LOOK_AT, new Vector3(-2f, 0f, 1f));
        Assert.True(Vector3.Distance(new Vector3(-2f, 0f, 1f), LookPoint()) < 0.01f);
    }

    private static Vector3 LookPoint()
    {
        RaycastHit hit;
        // The ray reaches at most 100 units; if nothing is hit, hit.point stays at the zero
        // vector.
        Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(540f, 960f)), out hit, 100f);
        return hit.point;
    }
}
