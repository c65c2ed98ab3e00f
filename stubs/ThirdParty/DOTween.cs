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

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static DOTween() { Engine.Ticks += Update; }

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
    }

    public static class TweenExtensions
    {
        /// <summary>As in DOTween, killing a null tween does nothing.</summary>
        public static void Kill(this Tween t, bool complete = false) { t?.KillTween(complete); }
    }
}
