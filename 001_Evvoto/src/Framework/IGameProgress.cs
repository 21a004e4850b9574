/*
 * Saved game progress, which records the game version as a string.
 */
namespace Evvoto.Framework
{
    public interface IGameProgress
    {
        string GameVersion { get; set; }
    }
}
