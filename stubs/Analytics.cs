// Stand-in for the analytics SDK (there is no backend here): each event is recorded and written to the log.
using System.Collections.Generic;
using System.Globalization;

namespace Analytics
{
    public static class AnalyticsService
    {
        static readonly List<string> events = new List<string>();
        public static IReadOnlyList<string> Events => events;

        public static void LogEvent(string eventName, string parameterName = null, object parameterValue = null)
        {
            string e = parameterName == null ? eventName : string.Format(CultureInfo.InvariantCulture, "{0}:{1}={2}", eventName, parameterName, parameterValue);
            events.Add(e);
            UnityEngine.Debug.Log(e);
        }

        public static void Clear() => events.Clear();
    }
}
