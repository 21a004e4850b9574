/*
 * Creates a game entity from its definition, given either directly or as a definition code.
 */
namespace Evvoto.Framework
{
    public interface IEntitiesFactory
    {
        T CreateEntity<T, D>(D def) where T : IGameEntity<D> where D : IGameEntityDef;
        T CreateEntity<T, D>(int definitionCode) where T : IGameEntity<D> where D : IGameEntityDef;
    }
}
