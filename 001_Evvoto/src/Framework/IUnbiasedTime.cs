/*
 * Exposes a current DateTime, separately from IGameClock.
 */
using System;

namespace Evvoto.Framework
{
    public interface IUnbiasedTime
    {
        DateTime Now { get; }
    }
}
