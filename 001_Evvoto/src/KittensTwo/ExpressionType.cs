namespace Evvoto.KittensTwo
{
    /// <summary>
    /// The faces a kitten can make, in the order of KittenFace's switch.
    /// </summary>
    public enum ExpressionType
    {
        NORMAL,
        HURT,
        SHOCKED,
        HAPPY,
        ANGRY,
        CHEEKY,
        MEOW,
    }
}
