using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The restaurant scene: the door points customers come in and leave by, the seats, and the seats
/// whose customer sits waiting to be served.
/// </summary>
public class FarmSceneMgr : MonoBehaviour
{
    private static FarmSceneMgr current;

    /// <summary>
    /// Door points, children of "SpawnPos": [0] serves seats 20 and above, [1] the others.
    /// </summary>
    public Transform[] spawnPos;

    /// <summary>
    /// Seat indices whose customer waits for service, in arrival order.
    /// </summary>
    public List<int> waitSeatList { get; private set; }

    public static FarmSceneMgr Instance()
    {
        return current;
    }

    private void Awake()
    {
        current = this;
        // Made here, so a copy of the prefab never shares its prefab's list.
        waitSeatList = new List<int>();
        Transform spawnRoot = transform.Find("SpawnPos");
        spawnPos = new Transform[spawnRoot.childCount];
        for (int i = 0; i < spawnPos.Length; i++)
        {
            spawnPos[i] = spawnRoot.GetChild(i);
        }
        // Every SeatView below the scene is a seat, in hierarchy order.
        Utils.SeatPointList.Clear();
        foreach (SeatView seat in GetComponentsInChildren<SeatView>(true))
        {
            Utils.SeatPointList.Add(seat.transform);
        }
    }

    /// <summary>
    /// A customer has sat down at the seat and waits.
    /// </summary>
    public void OnPlayerArriveCus(int seatIndex)
    {
        waitSeatList.Add(seatIndex);
    }

    /// <summary>
    /// The assistant starts serving the customer who has waited longest.
    /// </summary>
    public void OnShopAssistantStartWork()
    {
        waitSeatList.RemoveAt(0);
    }
}
