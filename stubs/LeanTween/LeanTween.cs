// Stand-in for the LeanTween tweening library (global LeanTween): the tweens that the game starts (moves,
// scales, rotations, colours of UI graphics, plain values), run over the engine's frames by a hidden
// runner behaviour on a DontDestroyOnLoad object made at first use; each frame it advances every tween by
// Time.deltaTime, and a tween's onComplete fires when it ends.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
    private static Runner runner;

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return scale(gameObject.transform, to, time);
    }

    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
    {
        return scale((Transform)rectTrans, to, time);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform transform = gameObject.transform;
        return Add(gameObject, time, d =>
        {
            Vector3 from = transform.position;
            return r => transform.position = Lerp(from, to, r);
        });
    }

    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        return Add(rectTrans, time, d =>
        {
            Vector3 from = rectTrans.localPosition;
            return r => rectTrans.localPosition = Lerp(from, to, r);
        });
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        return Add(gameObject, time, d =>
        {
            float from = transform.localPosition.y;
            return r =>
            {
                Vector3 position = transform.localPosition;
                position.y = from + (to - from) * r;
                transform.localPosition = position;
            };
        });
    }

    // Turns the object's world Euler angles to the given ones, each axis the shorter way round.
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        Transform transform = gameObject.transform;
        return Add(gameObject, time, d =>
        {
            Vector3 from = transform.eulerAngles;
            Vector3 target = new Vector3(Closest(from.x, to.x), Closest(from.y, to.y), Closest(from.z, to.z));
            return r => transform.eulerAngles = Lerp(from, target, r);
        });
    }

    // Turns a UI element by the given degrees about its Z axis.
    public static LTDescr rotate(RectTransform rectTrans, float to, float time)
    {
        return Add(rectTrans, time, d =>
        {
            Vector3 from = rectTrans.localEulerAngles;
            return r => rectTrans.localEulerAngles = new Vector3(from.x, from.y, from.z + to * r);
        });
    }

    // Fades the colour of the UI graphic (Image, RawImage, Text) on that element.
    public static LTDescr color(RectTransform rectTrans, Color to, float time)
    {
        return ColorOf(rectTrans.GetComponent<Graphic>(), rectTrans, to, time);
    }

    public static LTDescr textColor(RectTransform rectTrans, Color to, float time)
    {
        return ColorOf(rectTrans.GetComponent<Text>(), rectTrans, to, time);
    }

    // Hands the value from..to to the tween's onUpdate each frame.
    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        return Add(gameObject, time, d => r =>
        {
            if (d.onUpdate != null)
            {
                d.onUpdate(from + (to - from) * r);
            }
        });
    }

    private static LTDescr scale(Transform transform, Vector3 to, float time)
    {
        return Add(transform, time, d =>
        {
            Vector3 from = transform.localScale;
            return r => transform.localScale = Lerp(from, to, r);
        });
    }

    private static LTDescr ColorOf(Graphic graphic, RectTransform rectTrans, Color to, float time)
    {
        return Add(rectTrans, time, d =>
        {
            Color from = graphic != null ? graphic.color : to;
            return r =>
            {
                if (graphic != null)
                {
                    graphic.color = new Color(from.r + (to.r - from.r) * r, from.g + (to.g - from.g) * r,
                        from.b + (to.b - from.b) * r, from.a + (to.a - from.a) * r);
                }
            };
        });
    }

    private static Vector3 Lerp(Vector3 from, Vector3 to, float ratio)
    {
        return from + (to - from) * ratio;
    }

    private static float Closest(float from, float to)
    {
        while (to - from > 180f)
        {
            to -= 360f;
        }
        while (from - to > 180f)
        {
            to += 360f;
        }
        return to;
    }

    private static LTDescr Add(UnityEngine.Object target, float time, Func<LTDescr, Action<float>> begin)
    {
        if (runner == null)
        {
            var holder = new GameObject("~LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(holder);
            runner = holder.AddComponent<Runner>();
        }
        var tween = new LTDescr(target, time, begin);
        runner.Tweens.Add(tween);
        return tween;
    }

    // The hidden behaviour that advances the tweens each frame.
    private class Runner : MonoBehaviour
    {
        internal readonly List<LTDescr> Tweens = new List<LTDescr>();

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            foreach (LTDescr tween in Tweens.ToArray())
            {
                if (!tween.Advance(deltaTime))
                {
                    Tweens.Remove(tween);
                }
            }
        }
    }
}
