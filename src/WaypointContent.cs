using UnityEngine;

/// <summary>
/// A staff point of the restaurant: where the cook stands (stoolPos) and where a waiter waits (waitPos).
/// </summary>
public class WaypointContent
{
    public Vector3 stoolPos;
    public Vector3 waitPos;

    public WaypointContent(Vector3 stoolPos, Vector3 waitPos)
    {
        this.stoolPos = stoolPos;
        this.waitPos = waitPos;
    }
}
