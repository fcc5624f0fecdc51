// Stand-in for the Unity Analytics service: each event is kept, with its data, in
// EngineHost.AnalyticsEvents and printed; nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var data = new Dictionary<string, object>(eventData ?? new Dictionary<string, object>());
            EngineHost.AnalyticsEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, data));
            Console.WriteLine("Analytics: " + customEventName + " {" + string.Join(", ", data.Select(p => p.Key + "=" + p.Value)) + "}");
            return AnalyticsResult.Ok;
        }
    }

    public static class AnalyticsEvent
    {
        public static AnalyticsResult GameStart(IDictionary<string, object> eventData = null)
        {
            return Analytics.CustomEvent("game_start", eventData);
        }

        public static AnalyticsResult LevelFail(string levelName, IDictionary<string, object> eventData = null)
        {
            return Analytics.CustomEvent("level_fail", With("level_name", levelName, eventData));
        }

        public static AnalyticsResult LevelComplete(string levelName, IDictionary<string, object> eventData = null)
        {
            return Analytics.CustomEvent("level_complete", With("level_name", levelName, eventData));
        }

        public static AnalyticsResult ScreenVisit(string screenName, IDictionary<string, object> eventData = null)
        {
            return Analytics.CustomEvent("screen_visit", With("screen_name", screenName, eventData));
        }

        private static IDictionary<string, object> With(string key, object value, IDictionary<string, object> eventData)
        {
            return new Dictionary<string, object>(eventData ?? new Dictionary<string, object>()) { [key] = value };
        }
    }
}
