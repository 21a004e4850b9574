/*
 * Gives the current date and time as the game reads it.
 */
using System;

namespace Evvoto.Framework
{
    public interface IGameClock
    {
        DateTime Now { get; }
    }
}
