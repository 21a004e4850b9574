namespace Evvoto.Framework
{
    /// <summary>
    /// Bound for IGameEntityDescriptor, which declares no members; nothing asks it anything yet.
    /// </summary>
    public class GameEntityDescriptor : IGameEntityDescriptor
    {
    }
}
