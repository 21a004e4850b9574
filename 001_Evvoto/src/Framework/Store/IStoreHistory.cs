/*
 * An empty interface; no members are required of implementing types.
 */
namespace Evvoto.Framework.Store
{
    public interface IStoreHistory
    {
    }
}
