using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The running production line (current): its live piece count, the rotators each formula spins
/// along the line, and whether a piece at the end goes round again.
/// </summary>
public class ManufacturingManagers : MonoBehaviour
{
    public static ManufacturingManagers current;

    /// <summary>
    /// Per formula, the rotator names in line order (scene children "&lt;name&gt;-Left"/"-Right").
    /// </summary>
    public Dictionary<int, string[]> rankMap = new Dictionary<int, string[]>();

    /// <summary>
    /// Per formula, each rotator's spin in percent; a negative value turns it the other way.
    /// </summary>
    public Dictionary<int, int[]> rankDirMap = new Dictionary<int, int[]>();

    /// <summary>
    /// Pieces on the line that are not cooked yet.
    /// </summary>
    public int productionCount;

    private void Awake()
    {
        current = this;
    }

    /// <summary>
    /// A piece at the end of the line goes round again while it is raw and the line runs.
    /// </summary>
    public bool ContinueMove(ProductionProxy piece)
    {
        return isActiveAndEnabled && !piece.isCooked;
    }
}
