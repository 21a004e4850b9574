/*
 * Adds an integer to a named value and reads a value back by its name.
 */
namespace Evvoto.Framework
{
    public interface IResourceManager
    {
        void AddValue(int value, string name);
        int ValueAt(string name);
    }
}
