/// <summary>
/// Game-wide constants.
/// </summary>
public static class GlobeVar
{
    /// <summary>
    /// Seconds between two customers where no tier of CustomerMgr applies.
    /// </summary>
    public const float CREATE_BASE_DURATION = 3f;
}
