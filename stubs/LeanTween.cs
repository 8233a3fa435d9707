// Stand-in for LeanTween, the tween library (not served by any registry here): a small working
// replacement. Tweens advance each frame by scaled time, reach their end value and then call
// their callback; a cancelled tween, or one whose object is destroyed, ends without it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Only setOnComplete exists in this stub; the LeanTween descriptor also offers setters such as
/// setDelay and setEase, so here every tween starts at once and runs linearly.
/// </summary>
public class LTDescr
{
    internal GameObject target;
    internal Vector3 from, to;
    internal bool scale;
    internal float duration, elapsed;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject target, Vector3 to, float time, bool scale)
    {
        var tween = new LTDescr { target = target, to = to, duration = time, scale = scale,
            from = scale ? target.transform.localScale : target.transform.position };
        tweens.Add(tween);
        return tween;
    }

    public static LTDescr move(GameObject target, Vector3 to, float time) => Add(target, to, time, false);

    public static LTDescr moveY(GameObject target, float to, float time)
    {
        Vector3 position = target.transform.position;
        return Add(target, new Vector3(position.x, to, position.z), time, false);
    }

    public static LTDescr scale(GameObject target, Vector3 to, float time) => Add(target, to, time, true);

    public static void cancel(GameObject target) => tweens.RemoveAll(t => t.target == target);

    public static void cancelAll() => tweens.Clear();

    internal static void Advance(float dt)
    {
        foreach (LTDescr tween in tweens.ToList())
        {
            if (!tweens.Contains(tween)) continue;
            if (tween.target == null)
            {
                tweens.Remove(tween);
                continue;
            }
            tween.elapsed += dt;
            float t = tween.duration <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.duration);
            Vector3 value = Vector3.Lerp(tween.from, tween.to, t);
            if (tween.scale) tween.target.transform.localScale = value;
            else tween.target.transform.position = value;
            if (t >= 1)
            {
                tweens.Remove(tween);
                if (tween.onComplete != null) Engine.Run(tween.onComplete);
            }
        }
    }
}
