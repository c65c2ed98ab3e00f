// Stand-in for DOTween's Kill and its shortcuts on transforms and sprites (DG.Tweening): a tween moves a transform's y, its scale
// or a sprite's alpha to the end value over its duration, with the frames.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>As in DOTween, killing a null tween does nothing.</summary>
        public static void Kill(this Tween t, bool complete = false) { t?.KillTween(complete); }
    }

    public static partial class ShortcutExtensions
    {
        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.position.y;
            return new Tweener { duration = duration, apply = (t, _) => { Vector3 p = target.position; p.y = Mathf.Lerp(from, endValue, t); target.position = p; } };
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale;
            return new Tweener { duration = duration, apply = (t, _) => target.localScale = Vector3.Lerp(from, Vector3.one * endValue, t) };
        }
    }

    public static class DOTweenModuleSprite
    {
        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float from = target.color.a;
            return new Tweener { duration = duration, apply = (t, _) => { Color c = target.color; c.a = Mathf.Lerp(from, endValue, t); target.color = c; } };
        }
    }
}
