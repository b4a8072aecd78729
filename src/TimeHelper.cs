using System;

/// <summary>
/// Time stamps for timers that must keep counting while the game is closed.
/// </summary>
public static class TimeHelper
{
    /// <summary>
    /// Seconds since 1970-01-01 00:00 UTC (the same instant in Beijing time or any other zone).
    /// </summary>
    public static long GetNowTimeStampByBJ()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
