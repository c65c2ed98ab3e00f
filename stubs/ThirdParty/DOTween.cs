// Stand-in for DOTween (DG.Tweening): tweens advance with the frames and then call their callbacks.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal float elapsed, duration;
        internal bool killed;
        internal TweenCallback onComplete;

        internal Tween() { DOTween.Add(this); }

        /// <summary>Moves the tween on by dt seconds; true while it runs.</summary>
        internal virtual bool Step(float dt)
        {
            elapsed += dt;
            if (elapsed < duration) return true;
            onComplete?.Invoke();
            return false;
        }

        internal void KillTween(bool complete) { killed = true; if (complete) onComplete?.Invoke(); }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, TweenCallback>> callbacks = new List<KeyValuePair<float, TweenCallback>>();

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            callbacks.Add(new KeyValuePair<float, TweenCallback>(atPosition, callback));
            if (atPosition > duration) duration = atPosition;
            return this;
        }

        internal override bool Step(float dt)
        {
            float from = elapsed;
            foreach (var c in callbacks.Where(c => c.Key >= from && c.Key <= from + dt).ToList())
            {
                callbacks.Remove(c);
                c.Value();
            }
            return base.Step(dt);
        }
    }

    /// <summary>A tween of one value: apply(p, from) sets it at p (0..1) of the way, from its start to its end or back.</summary>
    public class Tweener : Tween
    {
        internal System.Action<float, bool> apply;
        internal bool isFrom;

        internal override bool Step(float dt)
        {
            // Progress moves linearly here, with no easing; real DOTween eases with OutQuad by
            // default.
            apply(duration > 0 ? Mathf.Clamp01((elapsed + dt) / duration) : 1, isFrom);
            return base.Step(dt);
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static DOTween() { Engine.Ticks += Update; Engine.Resets += tweens.Clear; }

        internal static void Add(Tween t) { tweens.Add(t); }

        public static Sequence Sequence() { return new Sequence(); }

        private static void Update()
        {
            foreach (Tween t in tweens.ToList())
            {
                bool running = false;
                if (!t.killed) Engine.Guard(() => running = t.Step(Time.deltaTime));
                if (!running) tweens.Remove(t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T From<T>(this T t) where T : Tweener { t.isFrom = true; t.apply(0, true); return t; }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOColor(this UnityEngine.UI.Graphic target, Color endValue, float duration)
        {
            Color start = target.color;
            return new Tweener
            {
                duration = duration,
                apply = (p, from) =>
                {
                    Color a = from ? endValue : start, b = from ? start : endValue;
                    target.color = new Color(Mathf.Lerp(a.r, b.r, p), Mathf.Lerp(a.g, b.g, p), Mathf.Lerp(a.b, b.b, p), Mathf.Lerp(a.a, b.a, p));
                },
            };
        }
    }

    public static partial class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            float start = t.localPosition.y;
            return new Tweener
            {
                duration = duration,
                apply = (p, from) => t.localPosition = new Vector3(t.localPosition.x, from ? Mathf.Lerp(endValue, start, p) : Mathf.Lerp(start, endValue, p), t.localPosition.z),
            };
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration)
        {
            Vector3 start = t.anchoredPosition;
            return new Tweener
            {
                duration = duration,
                apply = (p, from) => t.anchoredPosition = from ? Vector3.Lerp(endValue, start, p) : Vector3.Lerp(start, endValue, p),
            };
        }

        /// <summary>
        /// Here X is fixed at its value when the tween is made and rewritten every frame. Real
        /// DOAnchorPosY changes only Y, so other changes to X during the tween survive.
        /// </summary>
        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration)
        {
            return t.DOAnchorPos(new Vector2(t.anchoredPosition.x, endValue), duration);
        }
    }
}
