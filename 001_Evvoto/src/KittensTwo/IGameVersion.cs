/*
 * Declares a source for the game's version string.
 */
using System;

namespace Evvoto.KittensTwo {
    public interface IGameVersion {
        string Version { get; }
    }
}
