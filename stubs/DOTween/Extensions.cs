// Stand-in for DOTween's extension methods the game calls: the settings chain (SetEase, SetLoops,
// SetDelay, SetUpdate, OnComplete), Kill, and the shortcuts on Transform (DOMove, DOMoveY,
// DOLocalMoveX/Y, DOScale, DOLocalRotate), SpriteRenderer (DOFade) and UI Text (DOColor).
// Axis shortcuts (DOMoveY, DOLocalMoveX/Y) set only their axis, the others keep their current value.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && !t.started) { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.started) t.delay = delay;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) t.Kill(complete);
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

        static Color Lerp(Color a, Color b, float t)
        {
            return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
        }

        /// <summary>
        /// The snapping argument of this and the other move shortcuts is ignored here: DOTween
        /// rounds the tweened values to whole numbers when it is true, while this stub always
        /// writes the unrounded values.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener<Vector3>(target, () => target.position, v => target.position = v, _ => endValue, Lerp, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener<float>(target, () => target.position.y,
                y => { Vector3 p = target.position; target.position = new Vector3(p.x, y, p.z); }, _ => endValue, Lerp, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener<float>(target, () => target.localPosition.x,
                x => { Vector3 p = target.localPosition; target.localPosition = new Vector3(x, p.y, p.z); }, _ => endValue, Lerp, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener<float>(target, () => target.localPosition.y,
                y => { Vector3 p = target.localPosition; target.localPosition = new Vector3(p.x, y, p.z); }, _ => endValue, Lerp, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener<Vector3>(target, () => target.localScale, v => target.localScale = v, _ => endValue, Lerp, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // Tweens the local Euler angles: FastBeyond360 goes the full way to endValue, LocalAxisAdd turns
        // by endValue from the current angles (the game always names the mode).
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Func<Vector3, Vector3> end = from =>
                mode == RotateMode.LocalAxisAdd ? new Vector3(from.x + endValue.x, from.y + endValue.y, from.z + endValue.z) : endValue;
            return new Tweener<Vector3>(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v), end, Lerp, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return new Tweener<float>(target, () => target.color.a,
                a => { Color c = target.color; target.color = new Color(c.r, c.g, c.b, a); }, _ => endValue, Lerp, duration);
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            return new Tweener<Color>(target, () => target.color, c => target.color = c, _ => endValue, Lerp, duration);
        }
    }
}
