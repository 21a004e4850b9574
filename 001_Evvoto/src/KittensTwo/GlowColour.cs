namespace Evvoto.KittensTwo
{
    /// <summary>
    /// The colour of the glow around a kitten that a buff, debuff or heal casts.
    /// </summary>
    public enum GlowColour
    {
        YELLOW,
        RED,
        BLUE,
        GREEN,
    }
}
