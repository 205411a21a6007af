// Replacement for the DOTween library (DG.Tweening): working tweens, stepped once a frame by the
// engine stand-in's host. A tween reads its start value when it starts, sets the eased value each
// frame, ends exactly on the end value, then is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, InQuart }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool independentUpdate;
        internal Action start, update;
        internal Action<float> apply;

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween SetUpdate(bool isIndependentUpdate) { independentUpdate = isIndependentUpdate; return this; }
        public Tween OnUpdate(Action action) { update = action; return this; }

        // Returns false once the tween has reached its end.
        internal bool Step()
        {
            if (apply == null) start();
            elapsed += independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            float k = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(ease == Ease.InQuart ? k * k * k * k : 1 - (1 - k) * (1 - k));
            update?.Invoke();
            return k < 1;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            Make(null, getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k);

        internal static Tween Make<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            var tween = new Tween { target = target, duration = duration };
            tween.start = () =>
            {
                var from = getter();
                tween.apply = k => setter(k >= 1 ? endValue : lerp(from, endValue, k));
            };
            tweens.Add(tween);
            return tween;
        }

        internal static void Step()
        {
            foreach (var tween in tweens.ToArray())
                if (tweens.Contains(tween) && !tween.Step()) tweens.Remove(tween);
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float k) => a + (b - a) * k;

        public static Tween DOMove(this Transform transform, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.Make(transform, () => transform.position, v => transform.position = v, endValue, duration, Lerp);

        public static Tween DOLocalMove(this Transform transform, Vector3 endValue, float duration) =>
            DOTween.Make(transform, () => transform.localPosition, v => transform.localPosition = v, endValue, duration, Lerp);

        public static Tween DOScale(this Transform transform, Vector3 endValue, float duration) =>
            DOTween.Make(transform, () => transform.localScale, v => transform.localScale = v, endValue, duration, Lerp);

        public static Tween DOColor(this SpriteRenderer renderer, Color endValue, float duration) =>
            DOTween.Make(renderer, () => renderer.color, c => renderer.color = c, endValue, duration,
                (a, b, k) => new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k));

        // Drops the target's tweens where they stand.
        public static int DOKill(this Component target) => DOTween.tweens.RemoveAll(t => t.target == (object)target);
    }
}
