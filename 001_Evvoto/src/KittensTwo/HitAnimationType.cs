namespace Evvoto.KittensTwo
{
    /// <summary>
    /// How a kitten reacts when it is hit: the default recoil, squashed flat, or squashed from the side.
    /// </summary>
    public enum HitAnimationType
    {
        Default,
        Squashed,
        SquashedSideways,
    }
}
