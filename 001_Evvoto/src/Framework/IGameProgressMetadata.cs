/*
 * Pairs a game version string with a dictionary of keyed metadata.
 */
using System.Collections.Generic;

namespace Evvoto.Framework
{
    public interface IGameProgressMetadata
    {
        string GameVersion { get; set; }
        Dictionary<string, object> Metadata { get; set; }
    }
}
