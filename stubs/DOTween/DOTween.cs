// Stand-in for DOTween (DG.Tweening): the tween registry and its clock. Live tweens advance once a
// frame on UnityEngine.Engine.Tick by Time.deltaTime times their own timeScale.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> live = new List<Tween>();
        static bool hooked;

        public static void Init()
        {
            Hook();
        }

        static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Engine.Tick += Update;
        }

        internal static void Register(Tween t)
        {
            Hook();
            live.Add(t);
        }

        internal static void Unregister(Tween t)
        {
            live.Remove(t);
        }

        // Tweens made during this step (in callbacks) first move on the next one. A tween whose
        // target was destroyed stops without callbacks.
        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (var t in live.ToArray())
            {
                if (!t.active) continue;
                if (t.TargetGone())
                {
                    t.active = false;
                    t.playing = false;
                    continue;
                }
                if (t.playing) t.Advance(dt * t.timeScale);
            }
            live.RemoveAll(t => !t.active);
        }

        static bool Matches(Tween t, object targetOrId)
        {
            return t.active && (ReferenceEquals(t.target, targetOrId) || (t.id != null && t.id.Equals(targetOrId)));
        }

        // Kills every live tween with this target or id; returns how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            int n = 0;
            foreach (var t in live.ToArray())
            {
                if (!Matches(t, targetOrId)) continue;
                t.Kill(complete);
                n++;
            }
            return n;
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            if (targetOrId == null) return false;
            foreach (var t in live)
                if (Matches(t, targetOrId) && (!alsoCheckIfIsPlaying || t.playing)) return true;
            return false;
        }

        // The live tweens on this target, or null when there are none.
        public static List<Tween> TweensByTarget(object target, bool playingOnly = false)
        {
            List<Tween> found = null;
            foreach (var t in live)
            {
                if (!t.active || !ReferenceEquals(t.target, target) || (playingOnly && !t.playing)) continue;
                if (found == null) found = new List<Tween>();
                found.Add(t);
            }
            return found;
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new DelayTween(delay, callback);
        }
    }
}

namespace DG.Tweening.Plugins
{
}
