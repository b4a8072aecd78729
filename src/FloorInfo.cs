using UnityEngine;

/// <summary>
/// 楼层信息: one factory floor, its table row and its saved level (0 while locked).
/// </summary>
public class FloorInfo
{
    private const string LEVEL = "FLOOR_LEVEL";

    /// <summary>
    /// Each level costs this much more than the one before.
    /// </summary>
    private const double COST_GROWTH = 1.15;

    public RefFloor refFloor { get; private set; }

    public int level { get; private set; }

    /// <summary>
    /// Price of the next level; the first one, the unlock, costs BasePrice.
    /// </summary>
    public double upgradeCost
    {
        get { return System.Math.Round(refFloor.BasePrice * System.Math.Pow(COST_GROWTH, level)); }
    }

    /// <summary>
    /// Gain of one cycle: BaseGain at level 1, times GainMul for each level above; nothing while locked.
    /// </summary>
    public double gain
    {
        get { return level > 0 ? refFloor.BaseGain * System.Math.Pow(refFloor.GainMul, level - 1) : 0; }
    }

    public FloorInfo(RefFloor _refFloor)
    {
        refFloor = _refFloor;
        level = PlayerPrefs.GetInt(LEVEL + "_" + refFloor.Index, 0);
    }

    /// <summary>
    /// One level up (from 0: the unlock), saved.
    /// </summary>
    public void Upgrade()
    {
        level++;
        PlayerPrefs.SetInt(LEVEL + "_" + refFloor.Index, level);
    }
}
