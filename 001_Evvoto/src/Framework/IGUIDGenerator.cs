/*
 * Returns a generated code string each time it is called.
 */
namespace Evvoto.Framework
{
    public interface IGUIDGenerator
    {
        string GenerateCode();
    }
}
