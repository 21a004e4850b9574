using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    /// <summary>
    /// A piece of bread armor: an entity of an ArmorDef that filters a kitten's stats.
    /// </summary>
    public interface IArmor : IGameEntity<ArmorDef>, IStatFilter
    {
    }
}
