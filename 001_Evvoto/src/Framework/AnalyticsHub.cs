/*
 * Passes analytics events on to a list of registered IAnalytics tools, so one NewEvent call
 * reaches every tool added through AddTool, in the order they were added.
 */
using System.Collections.Generic;

namespace Evvoto.Framework
{
    public class AnalyticsHub : IAnalytics, IAnalyticsHub
    {
        public AnalyticsHub()
        {
            this.AnalyticsTools = new List<IAnalytics>();
        }

        private List<IAnalytics> AnalyticsTools { get; set; }

        /// <summary>
        /// Start and Stop do nothing here, leaving subclasses to override them.
        /// </summary>
        public virtual void Start()
        { }

        public virtual void Stop()
        { }

        public void AddTool(IAnalytics tool)
        {
            AnalyticsTools.Add(tool);
        }

        public void NewEvent(string eventName, Dictionary<string,object> parameters )
        {
            foreach (IAnalytics tool in AnalyticsTools)
            {
                tool.NewEvent(eventName, parameters);
            }
        }
    }
}
