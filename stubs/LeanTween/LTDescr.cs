// Stand-in for LeanTween's tween description (global LTDescr): one running tween, with its ease, delay and
// callbacks. LeanTween's runner advances it each frame by the scaled Time.deltaTime.
using System;

public class LTDescr
{
    public LeanTweenType tweenType = LeanTweenType.linear;

    private readonly UnityEngine.Object target;
    private readonly float time;
    private readonly Func<LTDescr, Action<float>> begin;
    private Action<float> apply;
    private float delay;
    private float passed;
    private Action onComplete;
    internal Action<float> onUpdate;

    // begin runs when the delay is over: it reads the start values and gives what sets the eased ratio.
    internal LTDescr(UnityEngine.Object target, float time, Func<LTDescr, Action<float>> begin)
    {
        this.target = target;
        this.time = time;
        this.begin = begin;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        tweenType = easeType;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    // Advances the tween; returns false once it has ended (or its object is destroyed).
    internal bool Advance(float deltaTime)
    {
        if (target == null)
        {
            return false;
        }
        if (delay > 0f)
        {
            delay -= deltaTime;
            if (delay > 0f)
            {
                return true;
            }
            deltaTime = -delay;
        }
        if (apply == null)
        {
            apply = begin(this);
        }
        passed += deltaTime;
        bool ended = passed >= time;
        apply(Ease(ended ? 1f : passed / time));
        if (ended && onComplete != null)
        {
            onComplete();
        }
        return !ended;
    }

    private float Ease(float t)
    {
        switch (tweenType)
        {
            case LeanTweenType.easeInCubic:
                return t * t * t;
            case LeanTweenType.easeInSine:
                return 1f - (float)Math.Cos(t * Math.PI / 2);
            case LeanTweenType.easeOutSine:
                return (float)Math.Sin(t * Math.PI / 2);
            case LeanTweenType.easeInExpo:
                return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
            case LeanTweenType.easeOutExpo:
                return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            case LeanTweenType.easeOutCirc:
                return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
            case LeanTweenType.easeOutBounce:
                if (t < 1 / 2.75f)
                {
                    return 7.5625f * t * t;
                }
                if (t < 2 / 2.75f)
                {
                    t -= 1.5f / 2.75f;
                    return 7.5625f * t * t + 0.75f;
                }
                if (t < 2.5f / 2.75f)
                {
                    t -= 2.25f / 2.75f;
                    return 7.5625f * t * t + 0.9375f;
                }
                t -= 2.625f / 2.75f;
                return 7.5625f * t * t + 0.984375f;
            // Any ease type not listed above runs linear here, unlike LeanTween, which applies
            // each type's own curve (easeInQuad, for example, is quadratic there).
            default:
                return t;
        }
    }
}
