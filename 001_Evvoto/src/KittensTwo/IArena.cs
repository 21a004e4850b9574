namespace Evvoto.KittensTwo
{
    /// <summary>
    /// The arena; it has no members yet.
    /// </summary>
    public interface IArena
    {
    }
}
