// Stand-in for DOTween (DG.Tweening): the tween types. A tween reads its start value when it starts
// (after its delay), then sets its target each engine frame until done; see DOTween.cs for the clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InOutSine, OutQuad, OutQuint }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        public float timeScale = 1;
        public object id;
        public object target;

        internal float duration;            // one loop; a speed until start when speedBased
        internal int loops = 1;             // -1 = for ever
        internal LoopType loopType;
        internal float delay;
        internal Ease ease = Ease.OutQuad;  // DOTween's default ease
        internal bool speedBased, relative;
        internal TweenCallback onComplete, onKill;
        internal bool active = true, playing = true, started;
        internal float delayElapsed, elapsed;
        internal Sequence sequence;         // set when nested in a sequence, which then drives it

        public bool IsPlaying() { return active && playing; }

        // Kill(true) puts the tween at its end, then calls OnComplete and OnKill. A tween that loops
        // for ever has no end, so it stays where it is and only OnKill is called.
        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete && loops >= 0)
            {
                if (!started) Begin();
                Goto(FullDuration);
                Finish();
                return;
            }
            active = false;
            playing = false;
            Call(onKill);
        }

        public float Duration(bool includeLoops = true)
        {
            if (!includeLoops) return duration;
            return loops < 0 ? float.PositiveInfinity : duration * Math.Max(loops, 1);
        }

        internal float FullDuration { get { return Duration(true); } }

        // Reads the start values (and works out the duration of a speed-based tween).
        internal void Begin()
        {
            started = true;
            Startup();
        }

        internal virtual void Startup() { }

        // Shows the tween at the given time after its delay, across loops.
        internal void Goto(float t)
        {
            elapsed = t;
            int loop;
            float pos;
            int n = Math.Max(loops, 1);
            if (duration <= 0)
            {
                loop = loops < 0 ? 0 : n - 1;
                pos = 0;
            }
            else if (loops >= 0 && t >= duration * n)
            {
                loop = n - 1;
                pos = duration;
            }
            else
            {
                loop = (int)(t / duration);
                pos = t - loop * duration;
            }
            bool backward = loopType == LoopType.Yoyo && loop % 2 == 1;
            float forward = backward ? duration - pos : pos;
            ApplyAt(forward, duration <= 0 ? (backward ? 0f : 1f) : forward / duration);
        }

        // time: seconds into one forward pass; f: the same as a 0..1 fraction.
        internal abstract void ApplyAt(float time, float f);

        // One engine step of dt seconds (already scaled by timeScale).
        internal void Advance(float dt)
        {
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            if (!started) Begin();
            float t = elapsed + dt;
            if (loops >= 0 && t >= FullDuration)
            {
                Goto(FullDuration);
                Finish();
            }
            else
            {
                Goto(t);
            }
        }

        void Finish()
        {
            active = false;
            playing = false;
            Call(onComplete);
            Call(onKill);
        }

        internal virtual bool TargetGone()
        {
            var o = target as UnityEngine.Object;
            return (object)o != null && o == null;
        }

        // As in DOTween's safe mode, an error in a callback is logged and the tweens go on.
        internal static void Call(TweenCallback c)
        {
            if (c == null) return;
            try { c(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
            DOTween.Register(this);
        }

        internal static float Evaluate(Ease ease, float f)
        {
            switch (ease)
            {
                case Ease.Linear: return f;
                case Ease.InOutSine: return -(float)(Math.Cos(Math.PI * f) - 1) / 2;
                case Ease.OutQuint: return 1 - (float)Math.Pow(1 - f, 5);
                default: return 1 - (1 - f) * (1 - f);
            }
        }
    }

    // Tweens one value of type T from its value at start to the end value.
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> get;
        readonly Action<T> set;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        readonly Func<T, T, float> distance;
        readonly Func<T, T, T> endFrom;     // optional: end value worked out from start and end (rotations)
        readonly T endValue;
        T from, to;

        internal ValueTweener(object target, Func<T> get, Action<T> set, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, float> distance, Func<T, T, T> endFrom = null)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
            this.distance = distance;
            this.endFrom = endFrom;
        }

        internal override void Startup()
        {
            from = get();
            to = relative ? add(from, endValue) : endValue;
            if (endFrom != null) to = endFrom(from, to);
            if (speedBased) duration = duration > 0 ? distance(from, to) / duration : 0;
        }

        internal override void ApplyAt(float time, float f)
        {
            set(lerp(from, to, Evaluate(ease, f)));
        }
    }

    // Shakes a Vector3 around its start value with a shrinking swing; it ends exactly at the start.
    internal sealed class ShakeTweener : Tweener
    {
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Vector3 strength;
        readonly int vibrato;
        Vector3 from;

        internal ShakeTweener(object target, Func<Vector3> get, Action<Vector3> set, float duration, Vector3 strength, int vibrato)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.duration = duration;
            this.strength = strength;
            this.vibrato = Math.Max(vibrato, 1);
        }

        internal override void Startup() { from = get(); }

        internal override void ApplyAt(float time, float f)
        {
            float k = (1 - f) * (float)Math.Sin(2 * Math.PI * vibrato * f);
            if (f >= 1) k = 0;
            set(new Vector3(from.x + strength.x * k, from.y + strength.y * k, from.z + strength.z * k));
        }
    }

    // DOVirtual.DelayedCall: nothing to move, it only waits, then OnComplete.
    internal sealed class DelayTween : Tween
    {
        internal DelayTween(float delay, TweenCallback callback)
        {
            duration = delay;
            onComplete = callback;
            DOTween.Register(this);
        }

        internal override void ApplyAt(float time, float f) { }
    }

    public sealed class Sequence : Tween
    {
        sealed class Entry { public Tween tween; public float at; public float last = -1; }

        readonly List<Entry> entries = new List<Entry>();
        float lastAt;

        internal Sequence()
        {
            ease = Ease.Linear;
            DOTween.Register(this);
        }

        public Sequence Append(Tween t) { return Insert(duration, t); }

        public Sequence Join(Tween t) { return Insert(lastAt, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Unregister(t);
            t.sequence = this;
            entries.Add(new Entry { tween = t, at = atPosition });
            lastAt = atPosition;
            duration = Math.Max(duration, atPosition + t.delay + t.FullDuration);
            return this;
        }

        // A nested tween starts (reads its start value) the first time the sequence reaches it,
        // and is then shown at its own time, forwards or backwards as the sequence plays.
        internal override void ApplyAt(float time, float f)
        {
            foreach (var e in entries)
            {
                var t = e.tween;
                float local = Math.Min(Math.Max(time - e.at - t.delay, 0), t.FullDuration);
                if (!t.started)
                {
                    if (time < e.at + t.delay) continue;
                    t.Begin();
                    local = Math.Min(Math.Max(time - e.at - t.delay, 0), t.FullDuration);
                }
                if (local == e.last) continue;
                e.last = local;
                t.Goto(local);
            }
        }

        internal override bool TargetGone()
        {
            foreach (var e in entries)
                if (e.tween.TargetGone()) return true;
            return false;
        }
    }
}
