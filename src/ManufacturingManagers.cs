using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The running production line (current): its live piece count, the rotators each formula spins
/// along the line, the pieces it sends off and what becomes of a piece at the end.
/// </summary>
public class ManufacturingManagers : MonoBehaviour
{
    /// <summary>
    /// Pieces in one round of the plates (G0..G29).
    /// </summary>
    public const int PIECE_COUNT = 30;

    public static ManufacturingManagers current;

    /// <summary>
    /// Per formula, the rotator names in line order (scene children "&lt;name&gt;-Left"/"-Right").
    /// </summary>
    public Dictionary<int, string[]> rankMap = new Dictionary<int, string[]> { { 1002, new[] { "M-1", "M-2" } } };

    /// <summary>
    /// Per formula, each rotator's spin in percent; a negative value turns it the other way.
    /// </summary>
    public Dictionary<int, int[]> rankDirMap = new Dictionary<int, int[]> { { 1002, new[] { 50, -50 } } };

    /// <summary>
    /// Pieces on the line that are not cooked yet.
    /// </summary>
    public int productionCount;

    private int createCount;

    private void Awake()
    {
        current = this;
    }

    /// <summary>
    /// A new piece at the start of the line (this object's origin), with the start capital's gain.
    /// </summary>
    public void CreatePiece(double offsetGain)
    {
        ProductionProxy piece = ObjectPool.Instance<ProductionProxy>().Get(transform);
        piece.transform.localPosition = Vector3.zero;
        piece.SetPieceIndex(createCount++ % PIECE_COUNT);
        productionCount++;
        piece.Create(offsetGain);
    }

    /// <summary>
    /// A world change: the pieces still moving go back to the pool, so their gain stays with the old world.
    /// </summary>
    public void Clear()
    {
        foreach (ProductionProxy piece in GetComponentsInChildren<ProductionProxy>())
        {
            if (!piece.isCooked)
            {
                productionCount--;
                piece.ResetData();
            }
        }
    }

    /// <summary>
    /// The end of the line is the pan: a piece that gets there while the line runs hops in and is
    /// cooked, which pays its gain; a cooked piece moves no further.
    /// </summary>
    public bool ContinueMove(ProductionProxy piece)
    {
        if (!isActiveAndEnabled)
        {
            return false;
        }
        piece.PauseMove(MachiningType.BURGER_BASE);
        return true;
    }
}
