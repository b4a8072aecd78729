using UnityEngine;

/// <summary>
/// One world of the world list: its table row, its price and whether it is still locked (saved).
/// The first world is open from the start; each later world costs ten times the one before.
/// </summary>
public class WorldInfo
{
    private const string LOCK = "WORLD_LOCK_";

    private const long BASE_COST = 100000;

    public RefWorld refWorld;

    public int index;

    public long cost;

    public bool isLock;

    public WorldInfo(RefWorld refWorld)
    {
        this.refWorld = refWorld;
        index = refWorld.Index;
        cost = index == 0 ? 0 : BASE_COST;
        for (int i = 1; i < index; i++)
        {
            cost *= 10;
        }
        isLock = PlayerPrefs.GetInt(LOCK + index, index == 0 ? 0 : 1) == 1;
    }

    public void SetLock(bool isLock)
    {
        this.isLock = isLock;
        PlayerPrefs.SetInt(LOCK + index, isLock ? 1 : 0);
    }
}
