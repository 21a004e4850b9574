/*
 * An analytics sink that also takes further IAnalytics tools and can be started and stopped.
 */
namespace Evvoto.Framework
{
    public interface IAnalyticsHub : IAnalytics
    {
        void AddTool(IAnalytics tool);
        void Start();
        void Stop();
    }
}
