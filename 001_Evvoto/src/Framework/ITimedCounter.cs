/*
 * A counter with a maximum and an interval in seconds, which is configured, reset and read for the
 * seconds until its next rise.
 */
namespace Evvoto.Framework
{
    public interface ITimedCounter
    {
        uint Value { get; set; }
        uint MaxValue { get; }
        uint IncreaseInSeconds { get; }
        uint SecondsUntilNextIncrease { get; }
        void Configure(uint max, uint increaseInSeconds);
        void Reset();
    }
}
