/*
 * Drives the restaurant through the shared GameTest host: tests advance simulated time with
 * Host.Tick or Host.Run, act through taps, notifications and PlayerPrefs, then assert on scene
 * objects and UI text. Most tests call Open first, which writes world 0's unlock flag and restarts
 * so the game loads with the restaurant open. RunUntil polls a condition in 0.05 s steps and fails
 * after 30 simulated seconds. ServedCustomer builds on it to bring one customer from waiting for
 * food to having paid, and the diamond tests start from that customer.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RestaurantTests : GameTest
{
    /// <summary>
    /// Scans every live CustomerProxy on each call, so the result reflects the state at that
    /// moment; an empty array means no customer is in that state.
    /// </summary>
    private static CustomerProxy[] Customers(CustomerState state)
    {
        return Object.FindObjectsOfType<CustomerProxy>().Where(c => c.state == state).ToArray();
    }

    private static void RunUntil(System.Func<bool> done)
    {
        // The condition is checked before each tick, so a condition that is already true returns
        // with no time advanced; t counts simulated seconds, and 600 ticks of 0.05 reach 30 and
        // fail the assert.
        for (float t = 0; !done(); t += 0.05f)
        {
            Assert.True(t < 30, "timed out");
            Host.Tick(0.05f);
        }
    }

    private void Open()
    {
        // The flag must be written before Restart, because the restaurant's lock state is read
        // when the game loads.
        PlayerPrefs.SetInt("RESTAURANT_UNLOCK_0", 1);
        Restart();
    }

    /// <summary>
    /// Runs until the waiter takes a customer's order, puts a cooked piece on the belt for the waiting waiter,
    /// and runs until that customer has eaten, checking the coins it pays.
    /// </summary>
    private CustomerProxy ServedCustomer()
    {
        Open();
        RunUntil(() => Customers(CustomerState.WaitFood).Length > 0);
        CustomerProxy customer = Customers(CustomerState.WaitFood)[0];
        // Without this piece for the waiter, the customer would stay in WaitFood and the RunUntil
        // below would time out.
        game.factoryInfo.AddSaveCapacity(true, Object.FindObjectOfType<WaiterProxy>().transform);
        double gold = 0;
        // gold keeps the wallet value from the last tick before the customer reaches WaitGetGain,
        // which separates this customer's payment from earlier income: for example, 480 before the
        // final tick and 500 after means it paid 20.
        RunUntil(() =>
        {
            bool done = customer.state == CustomerState.WaitGetGain;
            gold = done ? gold : CurrencyMgr.Instance.Gold;
            return done;
        });
        // Any other gold earned on that same final tick would also be counted here, so the check
        // relies on the payment being the only income on that tick.
        Assert.Equal(gold + 20, CurrencyMgr.Instance.Gold);
        return customer;
    }

    /// <summary>
    /// The info object is fetched before unlocking and later read again, so its IsUnlock reflects
    /// the tap. The order of the refusals shows the gold check runs before the factory check, and
    /// that neither refusal charges anything.
    /// </summary>
    [Fact]
    public void UnlockOpensTheRestaurantOnceTheFactoryAllowsAndGoldSuffices()
    {
        // Locked, the restaurant gets no customers and sells no waiter levels.
        Host.Run(10);
        Assert.Empty(Object.FindObjectsOfType<CustomerProxy>());
        Assert.False(Find("Canvas/WaiterUI").activeSelf);

        RestaurantInfo info = RestaurantMgr.Instance.GetInfo(0);
        Assert.Equal("5000", TextAt("Canvas/RestaurantLockUI/Unlock/Cost"));
        // One gold short of the 5000 cost, so the tap is refused for lack of gold.
        CurrencyMgr.Instance.Gold = 4999;
        Tap("Canvas/RestaurantLockUI/Unlock");
        Assert.Equal("Not enough gold", TextAt("Canvas/TopDataWindow/Tip"));
        // With 6000 the gold check passes, so the factory condition is what refuses this tap, and
        // nothing is charged yet.
        CurrencyMgr.Instance.Gold = 6000;
        Tap("Canvas/RestaurantLockUI/Unlock");
        Assert.Equal("Grow the factory to open the restaurant", TextAt("Canvas/TopDataWindow/Tip"));
        Assert.False(info.IsUnlock);

        // Floor 1 satisfies the factory condition, so the next tap charges 5000 and leaves 6000 −
        // 5000 = 1000.
        game.factoryInfo.UnlockFloor(1);
        Tap("Canvas/RestaurantLockUI/Unlock");
        Assert.True(info.IsUnlock);
        Assert.Equal(1000, CurrencyMgr.Instance.Gold);
        // A short run lets the restaurant spawn its waiter and its first customers after the
        // unlock.
        Host.Run(0.1f);
        Assert.Single(Object.FindObjectsOfType<WaiterProxy>());
        Assert.False(Find("Canvas/RestaurantLockUI").activeSelf);
        Assert.True(Find("Canvas/WaiterUI").activeSelf);
        Assert.NotEmpty(Object.FindObjectsOfType<CustomerProxy>());

        // Another world's restaurant is still locked.
        game.ChangeWorld(1);
        Assert.False(Find("Canvas/WaiterUI").activeSelf);
    }

    [Fact]
    public void WaiterUpgradePaysRaisesTheSavedLevelAndRefusesWhenShort()
    {
        Open();
        Assert.Equal("LV.1", TextAt("Canvas/WaiterUI/Icon/Level"));
        // 250 covers the level 1 to 2 price (250 − 200 = 50 left) but not the 230 asked for the
        // next level, so the second tap is refused.
        CurrencyMgr.Instance.Gold = 250;
        Tap("Canvas/WaiterUI/Upgrade");
        Assert.Equal(50, CurrencyMgr.Instance.Gold);
        Assert.Equal("LV.2", TextAt("Canvas/WaiterUI/Icon/Level"));
        Assert.Equal("230", TextAt("Canvas/WaiterUI/Upgrade/Cost"));
        Tap("Canvas/WaiterUI/Upgrade");
        Assert.Equal(50, CurrencyMgr.Instance.Gold);
        Assert.Equal("Not enough gold", TextAt("Canvas/TopDataWindow/Tip"));
        // The level still reads LV.2 after Restart, which shows it was saved and not only held in
        // memory.
        Restart();
        Assert.Equal("LV.2", TextAt("Canvas/WaiterUI/Icon/Level"));
    }

    [Fact]
    public void CustomersSpawnEveryIntervalUpToTheSeatLimitWhichAnUnlockedSeatRaises()
    {
        Open();
        // The spawn interval is cut to 3 s. After 4.5 s createCount is 5, and after a further 20 s
        // it stops at 10, the seat limit; unlocking a seat then lets one more customer arrive
        // within 1.5 s.
        Facade.SendNotification(MsgDefine.CUSTOMER_REFRESH_DURATION, 3f);
        Host.Run(4.5f);
        Assert.Equal(5, CustomerMgr.Instance.createCount);
        Host.Run(20);
        Assert.Equal(10, CustomerMgr.Instance.createCount);
        Assert.Equal(10, Object.FindObjectsOfType<CustomerProxy>().Length);
        Facade.SendNotification(MsgDefine.CUSTOMER_UNLOCK_SEAT);
        Host.Run(1.5f);
        Assert.Equal(11, Object.FindObjectsOfType<CustomerProxy>().Length);

        // World 1 with few floors starts on its smallest tier: 6 seats, one customer every 6 s.
        game.AtWorld = 1;
        // World 1's flag goes under its own key, suffixed with the world index.
        PlayerPrefs.SetInt("RESTAURANT_UNLOCK_1", 1);
        Restart();
        Host.Run(13);
        Assert.Equal(3, CustomerMgr.Instance.createCount);
        // With one customer every 6 s, 13 s gives 3; after 90 s more the count stops at the 6
        // seats of this tier.
        Host.Run(90);
        Assert.Equal(6, CustomerMgr.Instance.createCount);
    }

    [Fact]
    public void CustomerEatsPaysWaitsForItsDiamondThenLeavesAndFreesItsSeat()
    {
        CustomerProxy customer = ServedCustomer();
        // The seat is read before the click because the customer gives it up when it leaves.
        Transform seat = customer.GetTargetNavPoint();
        Assert.Equal(Vector3.one, customer.transform.Find("DiamondCount/btn").localScale);
        double diamond = CurrencyMgr.Instance.Diamond;
        // createCount tracks the customers present: it drops by one when this customer leaves, and
        // a replacement brings it back within about 3 s.
        int count = CustomerMgr.Instance.createCount;
        Host.Click(customer.transform.Find("DiamondCount/btn").gameObject);
        Assert.Equal(diamond + 1, CurrencyMgr.Instance.Diamond);
        Assert.False(customer.gameObject.activeSelf);
        Assert.False(seat.GetComponent<SeatView>().hasGuest);
        Assert.Equal(count - 1, CustomerMgr.Instance.createCount);
        Host.Run(3.1f);
        Assert.Equal(count, CustomerMgr.Instance.createCount);
    }

    [Fact]
    public void TapOnTheCustomerCollectsItsDiamond()
    {
        CustomerProxy customer = ServedCustomer();
        double diamond = CurrencyMgr.Instance.Diamond;
        // Host.Click reports whether the click was handled. A click on the customer's body, and
        // not only on its button, collects the diamond and resets the customer's state to None.
        Assert.True(Host.Click(customer.gameObject));
        Assert.Equal(diamond + 1, CurrencyMgr.Instance.Diamond);
        Assert.Equal(CustomerState.None, customer.state);
    }

    [Fact]
    public void DoorOpensOnTheFirstEntryAndClosesWhenTheLastOneLeaves()
    {
        Open();
        DoorProxy door = Object.FindObjectOfType<DoorProxy>();
        Collider trigger = door.GetComponent<Collider>();
        Assert.False(door.isOpen);
        // Waits for the first arrival to open the door, then takes the customer whose collider
        // overlaps the trigger as the one who opened it.
        RunUntil(() => door.isOpen);
        CustomerProxy walker = Object.FindObjectsOfType<CustomerProxy>().First(c => trigger.bounds.Intersects(c.GetComponent<Collider>().bounds));
        // The door closes only once no customer overlaps the trigger, which is checked below; by
        // then the walker is on its way to a seat.
        RunUntil(() => !door.isOpen);
        Assert.Equal(CustomerState.MoveToSeat, walker.state);
        Assert.DoesNotContain(Object.FindObjectsOfType<CustomerProxy>(), c => trigger.bounds.Intersects(c.GetComponent<Collider>().bounds));
    }

    [Fact]
    public void StaffComeToTheSavedCountsSwapFightAndSurplusGoesOnRefresh()
    {
        // Three cooks are saved before Open restarts, so they are created on load.
        PlayerPrefs.SetInt("Staff_WORKER_COUNT_0", 3);
        Open();
        Host.Run(4);
        WorkerProxy[] cooks = Cooks();
        // The cooks stand in slots 2 units apart in x; WORKER_MOVE with 0 and 1 swaps the first
        // two slots.
        Assert.Equal(new[] { 8f, 10f, 12f }, cooks.Select(c => c.transform.position.x));
        MsgCenter.SendMsg(EventID.WORKER_MOVE, 0, 1);
        Host.Run(2);
        Assert.Equal(new[] { 10f, 8f, 12f }, cooks.Select(c => c.transform.position.x));
        // A robber attack switches the game into fight mode and sets the Fight flag on the first
        // cook's animator.
        MsgCenter.SendMsg(EventID.ROBBER_ATTACK_MANAGER, null);
        Assert.True(game.IsFight);
        Assert.True(cooks[0].GetComponentInChildren<Animator>().GetBool("Fight"));

        MsgCenter.SendMsg(EventID.WAITER_UPDATE, null);
        Host.Run(0.1f);
        // The waiter count is the waiter Count upgrade value rounded up, plus one; for example, a
        // value of 0.5 rounds up to 1 and gives 2 waiters.
        Assert.Equal(Mathf.CeilToInt(UpgradeMgr.Instance.GetValue(UsingType.Waiter, UpgradeType.Count)) + 1,
            Object.FindObjectsOfType<WaiterProxy>().Length);
        // Writes both saved counts and broadcasts REFRESH_WORLD; staff above a count are removed
        // and missing staff are created.
        void Refresh(int cooks, int waiters)
        {
            PlayerPrefs.SetInt("Staff_WORKER_COUNT_0", cooks);
            PlayerPrefs.SetInt("Staff_WAITER_COUNT_0", waiters);
            MsgCenter.SendMsg(MsgDefine.REFRESH_WORLD, null);
            Host.Run(0.1f);
            Assert.Equal(cooks, Cooks().Length);
            Assert.Equal(waiters, Object.FindObjectsOfType<WaiterProxy>().Length);
        }
        // Lowers the cooks from 3 to 1 and sets the waiters to 2.
        Refresh(1, 2);
        // The removed staff have left the lists, so raised counts bring new staff.
        Refresh(3, 1);
        // Raising only the waiters checks the same growth path for waiters.
        Refresh(3, 2);
    }

    private static WorkerProxy[] Cooks()
    {
        // The filter on the GameObject name is needed because delivery workers are WorkerProxy
        // objects too.
        return Object.FindObjectsOfType<WorkerProxy>().Where(w => w.name == "Worker").ToArray();
    }

    [Fact]
    public void BreederWalksItsWaypointsThenStopsAtTheIndicatorTarget()
    {
        // No Open call is made, so the breeder is checked with the restaurant still locked.
        Transform breeder = Find("World/Restaurant/Breeder/Man").transform;
        Host.Run(8);
        // Exactly one indicator may be active; Single throws if there are none or several.
        Transform target = Find("World/Restaurant/Breeder/Indicators").transform.Cast<Transform>().Single(t => t.gameObject.activeSelf);
        Assert.Equal(target.position, breeder.position);
        // Two more seconds show the breeder stays at the target instead of walking on.
        Host.Run(2);
        Assert.Equal(target.position, breeder.position);
    }

    [Fact]
    public void ItemIconsFlyToACookAWaiterAndATableThenVanish()
    {
        Open();
        Host.Run(1);
        ItemFlyProxy itemFly = Object.FindObjectOfType<ItemFlyProxy>();
        CustomerProxy customer = Object.FindObjectOfType<CustomerProxy>();
        WorkerProxy cook = Object.FindObjectOfType<WorkerProxy>();
        // Three flights are queued at once, and the fly root then holds 4 icon children.
        itemFly.FlyTo(Vector3.zero, cook, 2);
        itemFly.FlyTo(Vector3.zero, Object.FindObjectOfType<WaiterProxy>(), 1);
        itemFly.FlyToTable(Vector3.zero, customer.GetFoodPoint(), customer);
        Assert.Equal(4, itemFly.transform.childCount);
        Transform icon = itemFly.transform.GetChild(0);
        Host.Run(0.3f);
        // The first icon is bound for 3 units above the cook's fly point; after 0.3 s its
        // remaining distance must be under 60% of the starting one, meaning more than 40% of the
        // way is covered.
        Vector3 end = cook.GetFlyPoint().position + new Vector3(0f, 3f, 0f);
        Assert.True(Vector3.Distance(icon.position, end) < Vector3.Distance(Vector3.zero, end) * 0.6f);
        // By 0.7 s every icon has landed and been removed, and the table flight has set the food
        // point's sprite.
        Host.Run(0.4f);
        Assert.Equal(0, itemFly.transform.childCount);
        Assert.Equal("Burger", customer.GetFoodPoint().GetComponent<Image>().sprite.name);
    }
}
