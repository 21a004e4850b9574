// Stand-in for Unity Analytics (UnityEngine.Analytics.Analytics): there is no analytics service here,
// so each custom event is only recorded in Events, as "<name> <parameters as JSON>", and written to the log.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Events.Add(customEventName + " " + MiniJSON.Json.Serialize(eventData));
            Debug.Log("Analytics.CustomEvent " + Events[Events.Count - 1]);
        }
    }
}
