using Analytics;
using LorraVia.Bundles.Internal;

/// <summary>
/// The game's analytics wrapper: hands each player event to the analytics service.
/// </summary>
public class UMengMgr : Singleton<UMengMgr>
{
    /// <summary>
    /// Logs the player's cash at the moment named by label.
    /// </summary>
    public void LogPlayerMoney(string money, string label)
    {
        AnalyticsService.LogEvent("money", label, money);
    }

    public void LogPlayerEvent(string eventName, string label)
    {
        AnalyticsService.LogEvent(eventName, "label", label);
    }
}
