namespace Evvoto.KittensTwo
{
    /// <summary>
    /// How a bread's icon is turned towards the camera.
    /// </summary>
    public enum BreadOrientationType
    {
        BREAD,
        TAIYAKI,
        STEAMED_BUN,
        KOROKKE,
        SPANAKOPITA,
        PANCAKE,
        SAUSAGE_ROLL,
    }
}
