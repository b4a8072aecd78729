using System.Collections.Generic;
using LorraVia.Bundles.Internal;
using UnityEngine;

/// <summary>
/// The free service points of the restaurant; a new waiter takes one.
/// </summary>
public class ClientMgr : Singleton<ClientMgr>
{
    private readonly List<WaypointContent> clientList = new List<WaypointContent>();

    public void AddClient(Vector3 stoolPos, Vector3 waitPos)
    {
        clientList.Add(new WaypointContent(stoolPos, waitPos));
    }

    /// <summary>
    /// Drops the free point at that stool.
    /// </summary>
    public void RemoveClient(Vector3 stoolPos)
    {
        clientList.RemoveAll(client => client.stoolPos == stoolPos);
    }

    /// <summary>
    /// Takes the first free point; null when none is left.
    /// </summary>
    public WaypointContent GetEmptyClient()
    {
        if (clientList.Count == 0)
        {
            return null;
        }
        WaypointContent client = clientList[0];
        clientList.RemoveAt(0);
        return client;
    }
}
