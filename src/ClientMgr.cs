using System.Collections.Generic;
using LorraVia.Bundles.Internal;
using UnityEngine;

/// <summary>
/// The service points of the restaurant; a new waiter takes one.
/// </summary>
public class ClientMgr : Singleton<ClientMgr>
{
    private readonly List<WaypointContent> clientList = new List<WaypointContent>();

    public void AddClient(Vector3 stoolPos, Vector3 waitPos)
    {
        clientList.Add(new WaypointContent(stoolPos, waitPos));
    }

    public void Clear()
    {
        clientList.Clear();
    }

    /// <summary>
    /// Drops the free point at that stool.
    /// </summary>
    public void RemoveClient(Vector3 stoolPos)
    {
        clientList.RemoveAll(client => client.stoolPos == stoolPos);
    }

    /// <summary>
    /// Takes the next point in turn: once every point is taken, waiters share them.
    /// </summary>
    public WaypointContent GetEmptyClient()
    {
        WaypointContent client = clientList[0];
        clientList.RemoveAt(0);
        clientList.Add(client);
        return client;
    }
}
