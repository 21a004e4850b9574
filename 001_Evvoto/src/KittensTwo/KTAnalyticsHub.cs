using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    /// <summary>
    /// The game's analytics hub: the framework's AnalyticsHub, fanning each event out to the tools
    /// that InitializeAnalyticsCommand adds.
    /// </summary>
    public class KTAnalyticsHub : AnalyticsHub
    {
    }
}
