// Stand-in for DOTween (DG.Tweening): the shortcuts and settings the game uses, tweens run each frame by a hidden runner.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Linear, InSine, OutSine, OutQuad, InBack, OutBack, OutBounce }
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, speedBased, started, killed;
        internal TweenCallback onStart, onComplete, onKill;
        internal Func<float> begin;   // reads the start value, returns the distance to go
        internal Action<float> apply; // sets the value at an eased progress
    }

    public class Tweener : Tween { }

    // Runs the tweens from the frame loop, as DOTween's own hidden component does.
    internal class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Tick();
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Make(null, () => getter(), x => setter(x), endValue, duration, L, (a, b) => Math.Abs(b - a));

        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, float> dist)
        {
            T from = default;
            var t = new Tweener { target = target, duration = duration };
            t.begin = () => { from = get(); return dist(from, end); };
            t.apply = p => set(lerp(from, end, p));
            if (runner == null)
            {
                // A destroyed runner (engine reset) takes its tweens with it.
                tweens.Clear();
                runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
            return t;
        }

        /// <summary>
        /// Eased progress of 1 or more gives exactly the end value. OutBack therefore stops at its
        /// end value in this stub rather than overshooting past it as in DOTween. Progress below 0,
        /// which InBack gives early on, still moves back beyond the start value.
        /// </summary>
        internal static float L(float a, float b, float p) => p >= 1 ? b : a + (b - a) * p;

        internal static List<Tween> Live()
        {
            if (runner == null) tweens.Clear();
            return tweens;
        }

        internal static void Tick()
        {
            // Tweens added during the pass wait for the next frame; killed ones are removed after it.
            int n = tweens.Count;
            for (int i = 0; i < n; i++)
                if (!tweens[i].killed) Step(tweens[i]);
            tweens.RemoveAll(t => t.killed);
        }

        static void Step(Tween t)
        {
            if (t.target is UnityEngine.Object o && o == null) { t.killed = true; return; }
            t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (!t.started)
            {
                if (t.elapsed < t.delay) return;
                t.elapsed -= t.delay;
                Begin(t);
                if (t.killed) return;
            }
            if (t.duration <= 0 || (t.loops > 0 && t.elapsed >= t.duration * t.loops)) Complete(t);
            else
            {
                int leg = (int)(t.elapsed / t.duration);
                Set(t, t.elapsed / t.duration - leg, leg);
            }
        }

        static void Begin(Tween t)
        {
            t.started = true;
            float dist = 0;
            try { dist = t.begin(); } catch (Exception e) { Debug.LogException(e); }
            if (t.speedBased) t.duration = t.duration > 0 ? dist / t.duration : 0;
            Call(t.onStart);
        }

        static void Set(Tween t, float p, int leg)
        {
            if (t.loopType == LoopType.Yoyo && leg % 2 == 1) p = 1 - p;
            try { t.apply(p <= 0 ? 0 : p >= 1 ? 1 : Eval(t.ease, p)); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Complete(Tween t)
        {
            if (!t.started) Begin(t);
            if (t.killed) return;
            Set(t, 1, Math.Max(t.loops, 1) - 1);
            Call(t.onComplete);
            Kill(t);
        }

        internal static void Kill(Tween t)
        {
            if (t.killed) return;
            t.killed = true;
            Call(t.onKill);
        }

        static void Call(TweenCallback c)
        {
            try { c?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
        }

        static float Eval(Ease e, float p)
        {
            float q = p - 1;
            switch (e)
            {
                case Ease.InSine: return 1 - MathF.Cos(p * MathF.PI / 2);
                case Ease.OutSine: return MathF.Sin(p * MathF.PI / 2);
                case Ease.OutQuad: return p * (2 - p);
                case Ease.InBack: return p * p * (2.70158f * p - 1.70158f);
                case Ease.OutBack: return 1 + q * q * (2.70158f * q + 1.70158f);
                case Ease.OutBounce: return Bounce(p);
                default: return p;
            }
        }

        static float Bounce(float p)
        {
            const float n = 7.5625f, d = 2.75f;
            if (p < 1 / d) return n * p * p;
            if (p < 2 / d) return n * (p -= 1.5f / d) * p + .75f;
            if (p < 2.5f / d) return n * (p -= 2.25f / d) * p + .9375f;
            return n * (p -= 2.625f / d) * p + .984375f;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetSpeedBased<T>(this T t) where T : Tween { t.speedBased = true; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener F(object o, Func<float> get, Action<float> set, float end, float d) =>
            DOTween.Make(o, get, set, end, d, DOTween.L, (a, b) => Math.Abs(b - a));

        static Tweener V(object o, Func<Vector3> get, Action<Vector3> set, Vector3 end, float d) =>
            DOTween.Make(o, get, set, end, d, (a, b, p) => new Vector3(DOTween.L(a.x, b.x, p), DOTween.L(a.y, b.y, p), DOTween.L(a.z, b.z, p)),
                (a, b) => MathF.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y) + (b.z - a.z) * (b.z - a.z)));

        static Tweener C(object o, Func<Color> get, Action<Color> set, Color end, float d) =>
            DOTween.Make(o, get, set, end, d, (a, b, p) => new Color(DOTween.L(a.r, b.r, p), DOTween.L(a.g, b.g, p), DOTween.L(a.b, b.b, p), DOTween.L(a.a, b.a, p)),
                (a, b) => Math.Abs(b.r - a.r) + Math.Abs(b.g - a.g) + Math.Abs(b.b - a.b) + Math.Abs(b.a - a.a));

        static Tweener A(object o, Func<Color> get, Action<Color> set, float end, float d) =>
            F(o, () => get().a, x => { var c = get(); set(new Color(c.r, c.g, c.b, x)); }, end, d);

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            V(t, () => t.position, v => t.position = v, endValue, duration);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            F(t, () => t.position.x, x => { var p = t.position; t.position = new Vector3(x, p.y, p.z); }, endValue, duration);
        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            F(t, () => t.position.y, y => { var p = t.position; t.position = new Vector3(p.x, y, p.z); }, endValue, duration);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            V(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            F(t, () => t.localPosition.x, x => { var p = t.localPosition; t.localPosition = new Vector3(x, p.y, p.z); }, endValue, duration);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
            F(t, () => t.localPosition.y, y => { var p = t.localPosition; t.localPosition = new Vector3(p.x, y, p.z); }, endValue, duration);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            V(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DORotateQuaternion(this Transform t, Quaternion endValue, float duration) =>
            DOTween.Make(t, () => t.rotation, q => t.rotation = q, endValue, duration, (a, b, p) => p >= 1 ? b : Quaternion.Slerp(a, b, Math.Clamp(p, 0, 1)),
                (a, b) => MathF.Acos(MathF.Min(1, MathF.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w))) * 114.59156f);

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration) =>
            V(t, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration);
        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration) =>
            F(t, () => t.anchoredPosition.x, x => t.anchoredPosition = new Vector2(x, t.anchoredPosition.y), endValue, duration);
        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration) =>
            F(t, () => t.anchoredPosition.y, y => t.anchoredPosition = new Vector2(t.anchoredPosition.x, y), endValue, duration);

        public static Tweener DOColor(this Graphic g, Color endValue, float duration) => C(g, () => g.color, c => g.color = c, endValue, duration);
        public static Tweener DOFade(this Graphic g, float endValue, float duration) => A(g, () => g.color, c => g.color = c, endValue, duration);
        public static Tweener DOFade(this SpriteRenderer s, float endValue, float duration) => A(s, () => s.color, c => s.color = c, endValue, duration);

        // Writes the new text over the old one character by character, ending with the full text.
        public static Tweener DOText(this Text t, string endValue, float duration) =>
            DOTween.Make(t, () => t.text ?? "", s => t.text = s, endValue ?? "", duration, (a, b, p) =>
            {
                int m = Math.Max(a.Length, b.Length), n = Math.Clamp((int)(p * m), 0, m);
                return b.Substring(0, Math.Min(n, b.Length)) + (n < a.Length ? a.Substring(n) : "");
            }, (a, b) => Math.Max(a.Length, b.Length));

        // Kills the tweens whose target is this component.
        public static int DOKill(this Component target, bool complete = false)
        {
            int n = 0;
            foreach (var t in DOTween.Live().ToArray())
            {
                if (t.killed || !ReferenceEquals(t.target, target)) continue;
                n++;
                // The complete argument is ignored, so DOKill(true) leaves each value where it is.
                // DOTween completes the tweens before killing them when complete is true.
                DOTween.Kill(t);
            }
            return n;
        }
    }
}
