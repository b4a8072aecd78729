using Analytics;

/// <summary>
/// The game's analytics events, handed to the analytics service.
/// </summary>
public static class FireBaseTool
{
    public static void PlayerSpeedupUse(string sceneName)
    {
        AnalyticsService.LogEvent("player_speedup_use", "scene", sceneName);
    }
}
