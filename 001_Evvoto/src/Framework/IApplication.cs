/*
 * Loads a level by name, either on its own or added to what is already loaded.
 */
namespace Evvoto.Framework
{
    public interface IApplication
    {
        void LoadLevel(string name);
        void LoadLevelAdditive(string name);
    }
}
