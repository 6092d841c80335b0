// Stand-in for DOTween's core (namespace DG.Tweening): Tween/Tweener, the eases, loop types, rotate
// modes and callbacks the game uses, DOTween.To, and the update loop. Every live tween advances once a
// frame on UnityEngine.Engine.AfterUpdate by Time.deltaTime, or Time.unscaledDeltaTime after
// SetUpdate(true). A tween starts after its delay (reading its start value then), runs its loops
// (Restart or Yoyo, -1 = forever), fires onComplete once at the end and is then killed. A tween whose
// target object was destroyed stops silently, as DOTween's safe mode does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();

    public enum Ease { Linear, InSine, InOutSine, OutQuad, InOutQuart, InOutBack, OutBounce }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { FastBeyond360, LocalAxisAdd }

    public abstract class Tween
    {
        public TweenCallback onComplete;

        internal float duration, delay, elapsedDelay, position;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
        internal bool unscaled, started, active = true;
        internal UnityEngine.Object target;

        static readonly List<Tween> tweens = new List<Tween>();

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            tweens.Add(this);
            Engine.AfterUpdate -= UpdateAll; // exactly one subscription, even after an Engine.Reset
            Engine.AfterUpdate += UpdateAll;
        }

        // Reads the start value (when the delay is over) and writes the value at eased fraction t.
        internal abstract void Startup();
        internal abstract void Apply(float t);

        static void UpdateAll()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active) t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            tweens.RemoveAll(t => !t.active);
        }

        bool TargetGone => (object)target != null && target == null;

        void Advance(float dt)
        {
            if (TargetGone) { active = false; return; }
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
            }
            if (!started) { started = true; Startup(); }
            position += dt;
            while (active && position >= duration)
            {
                completedLoops++;
                if (loops != -1 && completedLoops >= loops) { Complete(); return; }
                position = duration > 0 ? position - duration : 0;
                if (duration <= 0) break;
            }
            ApplyAt(position);
        }

        void ApplyAt(float pos)
        {
            float f = duration > 0 ? Mathf.Clamp01(pos / duration) : 1f;
            if (loopType == LoopType.Yoyo && completedLoops % 2 == 1) f = 1f - f;
            try { Apply(EaseValue(ease, f)); }
            catch (Exception e) { active = false; Debug.LogError("DOTween: " + e); }
        }

        internal void Complete()
        {
            if (!active) return;
            if (!started) { started = true; Startup(); }
            bool back = loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0;
            try { Apply(EaseValue(ease, back ? 0f : 1f)); }
            catch (Exception e) { Debug.LogError("DOTween: " + e); }
            active = false;
            if (onComplete != null)
            {
                try { onComplete(); }
                catch (Exception e) { Debug.LogError("DOTween: " + e); }
            }
        }

        internal void Kill(bool complete)
        {
            if (complete) Complete();
            active = false;
        }

        static float EaseValue(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InOutQuart:
                    return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * (t - 1f) * (t - 1f) * (t - 1f) * (t - 1f);
                case Ease.InOutBack:
                {
                    const float s2 = s * 1.525f;
                    float u = t * 2f;
                    if (u < 1f) return 0.5f * (u * u * ((s2 + 1f) * u - s2));
                    u -= 2f;
                    return 0.5f * (u * u * ((s2 + 1f) * u + s2) + 2f);
                }
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return -t * (t - 2f); // OutQuad (the default ease)
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration) : base(target, duration) { }
    }

    // A tweener between two values of T: start read from the getter at startup, end fixed or computed then.
    internal sealed class Tweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T> end;
        readonly Func<T, T, float, T> lerp;
        T from, to;

        internal Tweener(UnityEngine.Object target, Func<T> getter, Action<T> setter, Func<T, T> end,
            Func<T, T, float, T> lerp, float duration) : base(target, duration)
        {
            this.getter = getter; this.setter = setter; this.end = end; this.lerp = lerp;
        }

        internal override void Startup() { from = getter(); to = end(from); }
        internal override void Apply(float t) { setter(lerp(from, to, t)); }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new Tweener<int>(null, () => getter(), v => setter(v), _ => endValue,
                (a, b, t) => (int)Math.Round(a + (b - a) * (double)t), duration);
        }
    }
}
