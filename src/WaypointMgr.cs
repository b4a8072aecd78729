using System.Collections.Generic;
using LorraVia.Bundles.Internal;

/// <summary>
/// The staff points taken in the restaurant's nav graph.
/// </summary>
public class WaypointMgr : Singleton<WaypointMgr>
{
    private readonly List<WaypointContent> waypointList = new List<WaypointContent>();

    public void AddWaypoint(WaypointContent waypoint)
    {
        waypointList.Add(waypoint);
    }

    public void RemoveWaypoint(WaypointContent waypoint)
    {
        waypointList.Remove(waypoint);
    }
}
