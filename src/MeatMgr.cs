using System.Collections.Generic;
using DG.Tweening;
using LorraVia.Bundles.Internal;
using UnityEngine;

/// <summary>
/// The meat shown on the belt: raw pieces take the slots from the belt's start, cooked pieces the
/// MAX_COUNT slots after them.
/// </summary>
public class MeatMgr : Singleton<MeatMgr>
{
    private const string RAW_PATH = "Prefab/RawMeat";
    private const string COOKED_PATH = "Prefab/CookedMeat";

    /// <summary>
    /// The belt's start in the world, set by whoever places the belt.
    /// </summary>
    public Vector3 beginPos;

    private readonly List<GameObject> rawList = new List<GameObject>();
    private readonly List<GameObject> cookedList = new List<GameObject>();

    /// <summary>
    /// A new piece appears at target (who brought it) and moves to the next free slot.
    /// </summary>
    public void AddNew(bool isCooked, Transform target)
    {
        List<GameObject> list = isCooked ? cookedList : rawList;
        GameObject meat = PoolMgr.Get(isCooked ? COOKED_PATH : RAW_PATH);
        meat.transform.position = target.position;
        meat.transform.DOMove(GameMgr.Instance.factoryInfo.beltInfo.GetPos((isCooked ? BeltInfo.MAX_COUNT : 0) + list.Count), 0.3f);
        list.Add(meat);
    }

    /// <summary>
    /// Every piece leaves the belt.
    /// </summary>
    public void Clear()
    {
        while (rawList.Count > 0)
        {
            DestroyMeat(false);
        }
        while (cookedList.Count > 0)
        {
            DestroyMeat(true);
        }
    }

    /// <summary>
    /// The last piece of that kind leaves the belt.
    /// </summary>
    public void DestroyMeat(bool isCooked)
    {
        List<GameObject> list = isCooked ? cookedList : rawList;
        GameObject meat = list[list.Count - 1];
        list.RemoveAt(list.Count - 1);
        meat.transform.DOKill(false);
        PoolMgr.Recycle(isCooked ? COOKED_PATH : RAW_PATH, meat);
    }
}
