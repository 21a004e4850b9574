/*
 * Saves game progress and loads either the saved game or its backup, with flags for whether each
 * exists.
 */
namespace Evvoto.Framework
{
    public interface IGameLoader
    {
        bool HasSavedGame { get; }
        bool HasBackup { get; }
        IGameProgress LoadGame();
        IGameProgress LoadBackup();
        void SaveGame(IGameProgress progress);
    }
}
