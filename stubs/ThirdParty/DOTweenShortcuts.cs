// Stand-in for DOTween's shortcuts (DG.Tweening): a Tweener moves a transform's y, its scale or a sprite's alpha
// to the end value over its duration, with the frames.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        private readonly Action<float> apply;

        internal Tweener(float duration, Action<float> apply) { this.duration = duration; this.apply = apply; }

        internal override bool Step(float dt)
        {
            apply(Mathf.Clamp01((elapsed + dt) / duration));
            return base.Step(dt);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.position.y;
            return new Tweener(duration, t => { Vector3 p = target.position; p.y = Mathf.Lerp(from, endValue, t); target.position = p; });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale;
            return new Tweener(duration, t => target.localScale = Vector3.Lerp(from, Vector3.one * endValue, t));
        }
    }

    public static class DOTweenModuleSprite
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float from = target.color.a;
            return new Tweener(duration, t => { Color c = target.color; c.a = Mathf.Lerp(from, endValue, t); target.color = c; });
        }
    }
}
