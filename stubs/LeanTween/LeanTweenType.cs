// Stand-in for LeanTween's easing kinds (global LeanTweenType): the eases that the game names.
public enum LeanTweenType
{
    linear,
    easeInCubic,
    easeInSine,
    easeOutSine,
    easeInExpo,
    easeOutExpo,
    easeOutCirc,
    easeOutBounce
}
