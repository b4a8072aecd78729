using UnityEngine;

/// <summary>
/// An item leaving a machine jumps onto the product, to OutPlace (local to the product), with a
/// jump power of OutForce.
/// </summary>
public static class ItemProxy
{
    public static readonly Vector3 OutPlace = new Vector3(0f, 1f, 0f);

    public const float OutForce = 3f;
}
