using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One world's restaurant: its unlock price and state, and the waiters' level and upgrade cost.
/// Prices come from "Config/restaurant"; the state is saved per world.
/// </summary>
public class RestaurantInfo
{
    private const string UNLOCK = "RESTAURANT_UNLOCK";
    private const string WAITER_LEVEL = "WAITER_LEVEL";

    private readonly int worldIndex;

    public RestaurantInfo(int worldIndex)
    {
        this.worldIndex = worldIndex;
    }

    /// <summary>
    /// Unlock price.
    /// </summary>
    public double unlock
    {
        get { return GetValue("unlock"); }
    }

    public bool IsUnlock
    {
        get { return PlayerPrefs.GetInt(GetKey(UNLOCK), 0) == 1; }
    }

    /// <summary>
    /// Waiter level, from 1.
    /// </summary>
    public int waiterlevel
    {
        get { return PlayerPrefs.GetInt(GetKey(WAITER_LEVEL), 1); }
    }

    /// <summary>
    /// Cost of the next waiter level: waiterCost * waiterGrowth^(level - 1).
    /// </summary>
    public double waitupgradecost
    {
        get { return Math.Round(GetValue("waiterCost") * Math.Pow(GetValue("waiterGrowth"), waiterlevel - 1)); }
    }

    /// <summary>
    /// Opens the restaurant; the staff hear of it and come to work.
    /// </summary>
    public void Unlock()
    {
        PlayerPrefs.SetInt(GetKey(UNLOCK), 1);
        EventMgr.Instance.Fire(EventID.RESTAURANT_UNLOCK);
    }

    public void UpgradeWaiter()
    {
        PlayerPrefs.SetInt(GetKey(WAITER_LEVEL), waiterlevel + 1);
    }

    private double GetValue(string key)
    {
        return double.Parse(Utils.GetConfig("restaurant")[key], CultureInfo.InvariantCulture);
    }

    private string GetKey(string key)
    {
        return key + "_" + worldIndex;
    }
}
