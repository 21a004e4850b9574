/*
 * A game entity built from a definition, with a GUID, a code and an initialization step.
 */
namespace Evvoto.Framework
{
    public interface IGameEntity<T> where T : IGameEntityDef
    {
        T Definition { get; set; }
        string GUID { get; }
        int Code { get; }
        void Initialize(string uniqueId);
    }
}
