/*
 * A generic interface with no members; implementing it requires nothing.
 */
namespace Evvoto.Framework
{
    public interface IAsyncTaskProgress<T>
    {
    }
}
