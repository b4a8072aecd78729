/*
 * Checks services the game starts with: the GameMgr, CurrencyMgr and CoDelegator singletons,
 * coroutines run through CoDelegator, and the play-minute counter on the GameMgr object with its
 * analytics events and saved state. It also covers the ad request backoff, the advertising id, a
 * component type check, localized labels and daily sign-in state. Time moves through Host.Run, or
 * through Host.Tick plus a hand-called Update for WaitRequest, and Restart shows what is saved.
 */
using System;
using System.Collections;
using Analytics;
using DG.Tweening;
using I2.Loc;
using LorraVia.Bundles.Internal;
using LorraVia.Bundles.Internal.IdfaAuthorization;
using LorraVia.Bundles.Internal.PrivacyHelpers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PublisherTests : GameTest
{
    [Fact]
    public void SingletonsHoldOneLiveInstance()
    {
        // Every caller reaches the wallet that GameMgr loaded.
        Assert.Equal(10000, CurrencyMgr.Instance.Gold);
        Restart();
        // After Restart GameMgr.Instance is the newly made game, not the one Stop destroyed.
        Assert.Same(game, GameMgr.Instance);
        CoDelegator delegator = CoDelegator.Instance;
        Assert.Same(delegator, Host.Find("CoDelegator").GetComponent<CoDelegator>());
        // A second CoDelegator is destroyed within a 0.1 s run, and Instance keeps the first. The
        // == null test relies on Unity's equality, which treats destroyed objects as null.
        CoDelegator extra = new GameObject("CoDelegator2").AddComponent<CoDelegator>();
        Host.Run(0.1f);
        Assert.True(extra == null);
        Assert.Same(delegator, CoDelegator.Instance);
    }

    [Fact]
    public void CoDelegatorRunsAndStopsRoutines()
    {
        int steps = 0;
        // Counts one step a frame with no end, so only a stop can halt it.
        IEnumerator Count()
        {
            while (true)
            {
                steps++;
                yield return null;
            }
        }
        Coroutine handle = CoDelegator.Coroutine(Count());
        Host.Run(0.1f);
        Assert.True(steps > 1);
        // Stopping works both through the returned Coroutine handle and through the IEnumerator
        // that was passed in. After both, another 0.1 s adds no steps.
        CoDelegator.StopCoroutineEx(handle);
        IEnumerator routine = Count();
        CoDelegator.Coroutine(routine);
        CoDelegator.StopCoroutineEx(routine);
        int stopped = steps;
        Host.Run(0.1f);
        Assert.Equal(stopped, steps);
    }

    [Fact]
    public void PlayMinutesAreCountedLoggedAndSaved()
    {
        // The log is cleared first, so Contains sees only this test's events.
        AnalyticsService.Clear();
        // 61 s of play count one minute, logged as minutes=1, and FirstTime is set.
        Host.Run(61);
        DORLEDORTime time = game.GetComponent<DORLEDORTime>();
        Assert.Equal(1, time.CountMinutes);
        Assert.Contains("minutes:minutes=1", AnalyticsService.Events);
        DateTime first = time.FirstTime;
        Assert.NotEqual(DateTime.MinValue, first);
        // After Restart another 61 s takes the count to 2, and FirstTime is unchanged, so both are
        // saved.
        Restart();
        Host.Run(61);
        time = game.GetComponent<DORLEDORTime>();
        Assert.Equal(2, time.CountMinutes);
        Assert.Equal(first, time.FirstTime);
    }

    [Fact]
    public void PastTheLimitOnlyThousandsAreLoggedAndADayChangeIsCounted()
    {
        Host.Run(0.1f);
        DORLEDORTime time = game.GetComponent<DORLEDORTime>();
        Assert.Equal(0, time.CountDayKey);
        // At 999 the next minute is the 1000th, logged only as minutes_thousand. FirstTime two
        // days back makes CountDayKey 2, which Restart keeps.
        time.CountMinutes = 999;
        time.FirstTime = DateTime.Now.AddDays(-2);
        Host.Run(61);
        Assert.Contains("minutes_thousand:minutes=1000", AnalyticsService.Events);
        Assert.DoesNotContain("minutes:minutes=1000", AnalyticsService.Events);
        Assert.Equal(2, time.CountDayKey);
        Restart();
        Host.Run(0.1f);
        Assert.Equal(2, game.GetComponent<DORLEDORTime>().CountDayKey);
    }

    /// <summary>
    /// WaitRequest is made with new, so it is updated here by hand after each Host.Tick.
    /// </summary>
    private static void Wait(WaitRequest request, float seconds)
    {
        // Runs while t < seconds: 1.55 gives 16 ticks (1.6 s), 0.55 gives 6 (0.6 s), and 1.05
        // gives 11 (1.1 s).
        for (float t = 0; t < seconds; t += 0.1f)
        {
            Host.Tick(0.1f);
            request.Update();
        }
    }

    [Fact]
    public void RepeatedFailuresWaitLongerUntilALoadSucceeds()
    {
        WaitRequest request = new WaitRequest(RequestType.Inter);
        Assert.True(request.IsReadyRequest());
        // After two failures the request is still blocked after 1.6 s and ready by 2.2 s.
        request.AddFailTime();
        request.AddFailTime();
        Wait(request, 1.55f);
        Assert.False(request.IsReadyRequest());
        Wait(request, 0.55f);
        Assert.True(request.IsReadyRequest());
        request.AddFailTime();
        // RemoveFailTime right after a failure makes the request ready at once.
        request.RemoveFailTime();
        Assert.True(request.IsReadyRequest());
        // A single failure after that clears within 1.1 s, sooner than the wait after two.
        request.AddFailTime();
        Wait(request, 1.05f);
        Assert.True(request.IsReadyRequest());
    }

    [Fact]
    public void AdvertisingIdIsTheDevicesOrZerosWhenLimited()
    {
        string id = null;
        // With tracking on, the device's id comes back and differs from LimitedAdTrackingId.
        IdfaHelper.RequestAdvertisingId((a, tracking, error) => id = a, true, true);
        Assert.False(string.IsNullOrEmpty(id));
        Assert.NotEqual(IdfaHelper.LimitedAdTrackingId, id);
        // On Android with tracking off, the call with true, false still returns the device id,
        // while false, true returns LimitedAdTrackingId. ATT is reported off.
        Host.AdvertisingTrackingEnabled = false;
        Host.Platform = RuntimePlatform.Android;
        string limited = null;
        IdfaHelper.RequestAdvertisingId((a, tracking, error) => limited = a, true, false);
        Assert.Equal(id, limited);
        IdfaHelper.RequestAdvertisingId((a, tracking, error) => limited = a, false, true);
        Assert.Equal(IdfaHelper.LimitedAdTrackingId, limited);
        Assert.False(IdfaAuthorizationUtils.IsAttEnabled());
    }

    [Fact]
    public void IsSameOrSubclassOfChecksTheComponentType()
    {
        // True for Button itself and its base Selectable, false for the unrelated Text.
        Button button = Find("Canvas/TopDataWindow/Bottom/Worker").GetComponent<Button>();
        Assert.True(button.IsSameOrSubclassOf<Button>());
        Assert.True(button.IsSameOrSubclassOf<Selectable>());
        Assert.False(button.IsSameOrSubclassOf<Text>());
    }

    [Fact]
    public void LabelFollowsTheLanguage()
    {
        const string label = "Canvas/TopDataWindow/Bottom/Worker/Label";
        Assert.Equal("Upgrades", TextAt(label));
        try
        {
            // The label text changes as soon as the language does. The finally restores English so
            // that a failing assert can't leave later tests in Chinese.
            LocalizationManager.CurrentLanguage = "Chinese";
            Assert.Equal("升级", TextAt(label));
        }
        finally
        {
            LocalizationManager.CurrentLanguage = "English";
        }
        Assert.Equal("Upgrades", TextAt(label));
    }

    [Fact]
    public void SignInStateFollowsSavedDaysAndToday()
    {
        SignInfo[] days = new SignInfo[3];
        for (int i = 0; i < days.Length; i++)
        {
            // Sign days 1 to 3 are loaded by id i + 1 through RefSign's cache map.
            days[i] = new SignInfo { refSign = RefManager.Instance.GetProperty(i + 1, ref RefSign.cacheMap) };
        }
        // With one day signed and the last sign yesterday, day 1 is Signed, day 2 CanSign and day
        // 3 Lock.
        PlayerPrefs.SetInt("SIGN_DAY", 1);
        PlayerPrefs.SetString("SIGN_DATE", DateTime.Today.AddDays(-1).ToString("yyyyMMdd"));
        Array.ForEach(days, d => d.Refresh());
        Assert.Equal(new[] { SignState.Signed, SignState.CanSign, SignState.Lock }, Array.ConvertAll(days, d => d.signState));
        // Once the saved sign date is today, day 2 turns to Lock, so only one sign is allowed a
        // day.
        PlayerPrefs.SetString("SIGN_DATE", DateTime.Today.ToString("yyyyMMdd"));
        days[1].Refresh();
        Assert.Equal(SignState.Lock, days[1].signState);
    }
}
