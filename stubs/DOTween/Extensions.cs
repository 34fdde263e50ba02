// Stand-in for DOTween (DG.Tweening): the DO... shortcuts on engine and UI objects and the chained
// settings (SetEase, SetLoops, OnComplete...), Play and Pause. Each shortcut tweens from the value at start.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    }

    // Play and Pause are extensions, as in DOTween: on a tween that is null (not made yet) they do nothing.
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { if (t != null && t.active) t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float k) { return a + (b - a) * k; }
        static Vector3 Lerp(Vector3 a, Vector3 b, float k) { return new Vector3(Lerp(a.x, b.x, k), Lerp(a.y, b.y, k), Lerp(a.z, b.z, k)); }
        static Color Lerp(Color a, Color b, float k) { return new Color(Lerp(a.r, b.r, k), Lerp(a.g, b.g, k), Lerp(a.b, b.b, k), Lerp(a.a, b.a, k)); }

        static Tweener Float(object target, Func<float> get, Action<float> set, float to, float duration)
        {
            return new ValueTweener<float>(target, get, set, to, duration, Lerp, (a, b) => a + b, (a, b) => Math.Abs(b - a));
        }

        static Tweener Vector(object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration, Func<Vector3, Vector3, Vector3> endFrom = null)
        {
            return new ValueTweener<Vector3>(target, get, set, to, duration, Lerp, (a, b) => a + b,
                (a, b) => (float)Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y) + (b.z - a.z) * (b.z - a.z)), endFrom);
        }

        static Tweener Colour(object target, Func<Color> get, Action<Color> set, Color to, float duration)
        {
            return new ValueTweener<Color>(target, get, set, to, duration, Lerp,
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a),
                (a, b) => Math.Max(Math.Max(Math.Abs(b.r - a.r), Math.Abs(b.g - a.g)), Math.Max(Math.Abs(b.b - a.b), Math.Abs(b.a - a.a))));
        }

        static Color WithAlpha(Color c, float a) { c.a = a; return c; }

        // Transform: world position per axis, local x, scale, rotation, shakes.
        public static Tweener DOMoveX(this Transform t, float to, float duration, bool snapping = false)
        {
            // The snapping argument is ignored in this stub, here and in the other move shortcuts;
            // DOTween rounds the tweened value to whole numbers when snapping is true.
            return Float(t, () => t.position.x, v => { var p = t.position; p.x = v; t.position = p; }, to, duration);
        }

        public static Tweener DOMoveY(this Transform t, float to, float duration, bool snapping = false)
        {
            return Float(t, () => t.position.y, v => { var p = t.position; p.y = v; t.position = p; }, to, duration);
        }

        public static Tweener DOMoveZ(this Transform t, float to, float duration, bool snapping = false)
        {
            return Float(t, () => t.position.z, v => { var p = t.position; p.z = v; t.position = p; }, to, duration);
        }

        public static Tweener DOLocalMoveX(this Transform t, float to, float duration, bool snapping = false)
        {
            return Float(t, () => t.localPosition.x, v => { var p = t.localPosition; p.x = v; t.localPosition = p; }, to, duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 to, float duration)
        {
            return Vector(t, () => t.localScale, v => t.localScale = v, to, duration);
        }

        public static Tweener DOScale(this Transform t, float to, float duration)
        {
            return DOScale(t, new Vector3(to, to, to), duration);
        }

        public static Tweener DOScaleX(this Transform t, float to, float duration)
        {
            return Float(t, () => t.localScale.x, v => { var s = t.localScale; s.x = v; t.localScale = s; }, to, duration);
        }

        public static Tweener DOScaleY(this Transform t, float to, float duration)
        {
            return Float(t, () => t.localScale.y, v => { var s = t.localScale; s.y = v; t.localScale = s; }, to, duration);
        }

        public static Tweener DOScaleZ(this Transform t, float to, float duration)
        {
            return Float(t, () => t.localScale.z, v => { var s = t.localScale; s.z = v; t.localScale = s; }, to, duration);
        }

        // Fast turns each axis the short way (at most 180 degrees); FastBeyond360 goes to the
        // given angles as written, so (0, 360, 0) from 0 is a full turn.
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Func<Vector3, Vector3, Vector3> endFrom = null;
            if (mode == RotateMode.Fast)
                endFrom = (a, b) => new Vector3(a.x + Turn(a.x, b.x), a.y + Turn(a.y, b.y), a.z + Turn(a.z, b.z));
            return Vector(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration, endFrom);
        }

        static float Turn(float from, float to)
        {
            float d = (to - from) % 360;
            if (d > 180) d -= 360;
            if (d < -180) d += 360;
            return d;
        }

        /// <summary>
        /// randomness and fadeOut are ignored in this stub. It swings every axis along strength on
        /// one sine wave that always dies down. DOTween uses randomness to vary the shake direction
        /// and fadeOut to decide whether the shake dies down.
        /// </summary>
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            return new ShakeTweener(t, () => t.localScale, v => t.localScale = v, duration, new Vector3(strength, strength, strength), vibrato);
        }

        /// <summary>
        /// As with DOShakeScale, randomness, snapping and fadeOut are ignored here, so the shake
        /// always moves back and forth along strength. DOTween varies the direction by randomness,
        /// can snap to whole numbers and can keep the full shake strength when fadeOut is false.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return new ShakeTweener(t, () => t.position, v => t.position = v, duration, strength, vibrato);
        }

        public static int DOKill(this Component c, bool complete = false)
        {
            return DOTween.Kill(c, complete);
        }

        public static int DOKill(this Material m, bool complete = false)
        {
            return DOTween.Kill(m, complete);
        }

        // Colours and fades.
        public static Tweener DOColor(this Material m, Color to, string property, float duration)
        {
            return Colour(m, () => m.GetColor(property), c => m.SetColor(property, c), to, duration);
        }

        public static Tweener DOColor(this Text g, Color to, float duration)
        {
            return Colour(g, () => g.color, c => g.color = c, to, duration);
        }

        public static Tweener DOColor(this Image g, Color to, float duration)
        {
            return Colour(g, () => g.color, c => g.color = c, to, duration);
        }

        public static Tweener DOFade(this Text g, float to, float duration)
        {
            return Float(g, () => g.color.a, a => g.color = WithAlpha(g.color, a), to, duration);
        }

        public static Tweener DOFade(this Image g, float to, float duration)
        {
            return Float(g, () => g.color.a, a => g.color = WithAlpha(g.color, a), to, duration);
        }

        public static Tweener DOFade(this CanvasGroup g, float to, float duration)
        {
            return Float(g, () => g.alpha, a => g.alpha = a, to, duration);
        }
    }
}
