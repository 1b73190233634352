// Stand-in for the DOTween library (DG.Tweening), which can't be had here: the shortcuts, settings
// and eases the game's scripts use. Host.Frame steps every tween, in the order they were made.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Plugins;

namespace DG.Tweening
{
    public enum Ease { OutQuad, OutBack, InBack }

    public class Tween
    {
        private readonly Func<Action<float>> begin;
        private readonly float duration;
        private float delay, elapsed;
        private Ease ease = Ease.OutQuad;
        private Action onComplete;
        private Action<float> move;

        /// <param name="begin">Takes the start value when the tween starts, and gives what moves the value from it by the eased progress.</param>
        internal Tween(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
            DOTween.tweens.Add(this);
        }

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween SetDelay(float delay) { this.delay = delay; return this; }
        public Tween OnComplete(Action action) { onComplete = action; return this; }

        /// <summary>Moves the value on; true once it has reached the end and OnComplete was called.</summary>
        internal bool Step(float seconds)
        {
            elapsed += seconds;
            if (elapsed < delay)
            {
                return false;
            }
            move ??= begin();
            float t = duration > 0 ? Math.Min(1, (elapsed - delay) / duration) : 1;
            move(t < 1 ? EasePlugin.Evaluate(ease, t) : 1);
            if (t < 1)
            {
                return false;
            }
            onComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static void Step(float seconds)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.Step(seconds))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Image target, float endValue, float duration) =>
            new Tween(duration, () =>
            {
                float start = target.color.a;
                return p => target.color.a = start + (endValue - start) * p;
            });

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration) =>
            new Tween(duration, () =>
            {
                Vector3 start = target.localScale;
                return p => target.localScale = new Vector3(start.x + (endValue.x - start.x) * p,
                    start.y + (endValue.y - start.y) * p, start.z + (endValue.z - start.z) * p);
            });

        public static Tween DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);
    }
}

namespace DG.Tweening.Plugins
{
    public static class EasePlugin
    {
        private const float Overshoot = 1.70158f;

        /// <summary>The eased progress for a time share t in 0..1.</summary>
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutBack:
                    return 1 + (Overshoot + 1) * (t - 1) * (t - 1) * (t - 1) + Overshoot * (t - 1) * (t - 1);
                case Ease.InBack:
                    return (Overshoot + 1) * t * t * t - Overshoot * t * t;
                default:
                    return t * (2 - t);
            }
        }
    }
}
