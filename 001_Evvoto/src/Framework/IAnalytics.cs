/*
 * Sends a named event with keyed parameters to an analytics tool.
 */
using System.Collections.Generic;

namespace Evvoto.Framework
{
    public interface IAnalytics
    {
        void NewEvent(string eventName, Dictionary<string, object> parameters);
    }
}
