/*
 * Implements IAnalytics by sending each named event and its parameters to Unity Analytics as a
 * custom event.
 */
using UnityEngine.Analytics;
using System.Collections.Generic;

namespace Evvoto.Framework
{
    public class UnityAnalyticsImpl : IAnalytics
    {
        public UnityAnalyticsImpl()
        {}

        public void NewEvent(string eventName, Dictionary<string,object> parameters)
        {
            Analytics.CustomEvent(eventName, parameters);
        }
    }
}
