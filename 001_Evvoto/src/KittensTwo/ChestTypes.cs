namespace Evvoto.KittensTwo
{
    /// <summary>
    /// The merchant's chest sizes.
    /// </summary>
    public enum ChestTypes
    {
        Bronze,
        Silver,
        Gold,
    }
}
