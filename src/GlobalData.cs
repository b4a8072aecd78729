using UnityEngine;

/// <summary>
/// Shared prefabs, loaded from Resources.
/// </summary>
public static class GlobalData
{
    /// <summary>
    /// The UI icon (an Image) that flies goods and orders.
    /// </summary>
    public static GameObject commonFlyObj
    {
        get { return Resources.Load<GameObject>("UI/CommonFlyObj"); }
    }
}
