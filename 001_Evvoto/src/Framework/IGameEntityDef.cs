/*
 * An entity definition, identified by its integer code.
 */
namespace Evvoto.Framework
{
    public interface IGameEntityDef
    {
        int Code { get; }
    }
}
