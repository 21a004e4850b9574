namespace Evvoto
{
    public enum GlowColour
    {
        BLUE,
        GREEN,
        RED,
        YELLOW
    }
}
