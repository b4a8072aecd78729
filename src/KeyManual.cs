/// <summary>
/// PlayerPrefs keys set by hand.
/// </summary>
public static class KeyManual
{
    /// <summary>
    /// 1 once the cooks have been recruited as guards: new cooks then carry a gun.
    /// </summary>
    public const string RECRUIT_WORKER = "RECRUIT_WORKER";
}
