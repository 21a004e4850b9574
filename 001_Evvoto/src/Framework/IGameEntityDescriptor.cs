/*
 * An interface with no members; implementing it adds no obligations.
 */
namespace Evvoto.Framework
{
    public interface IGameEntityDescriptor
    {
    }
}
