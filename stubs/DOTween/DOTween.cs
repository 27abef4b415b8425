// Stand-in for the DOTween plug-in (DG.Tweening): tweens of Transforms, UI graphics and canvas groups, advanced
// by the frame loop (UnityEngine.StandIn.Engine.UpdateTick) with Time.deltaTime, or Time.unscaledDeltaTime after
// SetUpdate(true). A tween takes its start value when it starts (the frame it was made), reaches its end value
// exactly, loops, eases, calls OnStart/OnComplete, and is killed silently once its target is destroyed.
// Written from the game's calls only.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { InQuad, InOutQuad, InOutSine, InBack, OutBack, OutElastic }

    public enum LoopType { Restart, Yoyo }

    public enum ShakeRandomnessMode { Full }

    public class Tween
    {
        const float Epsilon = 1e-5f;
        static readonly List<Tween> running = new List<Tween>();
        static System.Random shakeRandom = new System.Random(1);

        internal readonly UnityEngine.Object target;   // null for DOVirtual calls
        readonly float duration;
        readonly Func<Action<float>> begin;             // takes the start value, gives the setter of progress
        Action<float> apply;
        readonly int createdFrame;
        float elapsed;
        int loops = 1;
        LoopType loopType;
        Ease? ease;                                     // none set: linear
        bool independentUpdate, started, active = true;
        TweenCallback onStart, onComplete;

        static Tween()
        {
            Engine.UpdateTick += Tick;
            Engine.ResetHooks += () => { running.Clear(); shakeRandom = new System.Random(1); };
        }

        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = Math.Max(0f, duration);
            this.begin = begin;
            createdFrame = Time.frameCount;
            running.Add(this);
        }

        internal static float NextShake() => (float)(shakeRandom.NextDouble() * 2.0 - 1.0);

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }

        /// <summary>loops = -1 repeats forever.</summary>
        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops < 0 ? -1 : Math.Max(1, loops);
            this.loopType = loopType;
            return this;
        }

        /// <summary>true: advanced by unscaled time (ignores Time.timeScale).</summary>
        public Tween SetUpdate(bool isIndependentUpdate) { independentUpdate = isIndependentUpdate; return this; }

        public Tween OnStart(TweenCallback action) { onStart = action; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        public bool IsPlaying() => active;
        internal bool IsActiveTween => active;

        /// <summary>Sends the tween to its end value and calls OnComplete; a tween that loops forever has no end
        /// and is left as it is. A single tween has no nested callbacks, so withCallbacks changes nothing.</summary>
        public void Complete(bool withCallbacks)
        {
            if (!active || loops < 0) return;
            if (!started && !Start()) return;
            Finish();
        }

        bool Start()
        {
            started = true;
            Call(onStart);
            if (!active) return false;
            apply = begin();
            return true;
        }

        float Shape(float t)
        {
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
                case Ease.InOutSine: return (1f - (float)Math.Cos(Math.PI * t)) / 2f;
                case Ease.InBack: { const float s = 1.70158f; return t * t * ((s + 1f) * t - s); }
                case Ease.OutBack: { const float s = 1.70158f; float u = t - 1f; return 1f + u * u * ((s + 1f) * u + s); }
                case Ease.OutElastic:
                    if (t <= 0f) return 0f;
                    if (t >= 1f) return 1f;
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * (2 * Math.PI / 3)) + 1);
                default: return t;
            }
        }

        // Progress p of a cycle, played backwards on the odd cycles of a yoyo.
        void Set(int cycle, float p)
        {
            if (loopType == LoopType.Yoyo && cycle % 2 == 1) p = 1f - p;
            apply(p >= 1f ? 1f : p <= 0f ? 0f : Shape(p));
        }

        void Advance(float dt)
        {
            if (!started && !Start()) return;
            elapsed += dt;
            if (loops < 0 && duration > 0f && elapsed >= 2f * duration) elapsed %= 2f * duration;   // forever: keep the clock small
            if (duration <= 0f || (loops > 0 && elapsed + Epsilon >= duration * loops)) { Finish(); return; }
            int cycle = (int)(elapsed / duration);
            float p = (elapsed - cycle * duration) / duration;
            if (loops < 0) cycle %= 2;
            Set(cycle, p);
        }

        void Finish()
        {
            int last = Math.Max(1, loops) - 1;
            Set(last, 1f);
            Kill();
            Call(onComplete);
        }

        internal void Kill() { active = false; running.Remove(this); }

        static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); } catch (Exception ex) { Debug.LogException(ex); }
        }

        static void Tick()
        {
            foreach (var t in running.ToArray())
            {
                if (!t.active) continue;
                if (!(t.target is null) && t.target == null) { t.Kill(); continue; }   // target destroyed
                float dt = t.createdFrame == Time.frameCount ? 0f : t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
                try { t.Advance(dt); }
                catch (Exception ex) { Debug.LogException(ex); t.Kill(); }
            }
        }

        internal static int CompleteAll(UnityEngine.Object target, bool withCallbacks)
        {
            int n = 0;
            foreach (var t in running.ToArray())
                if (ReferenceEquals(t.target, target) && t.active && t.loops >= 0) { t.Complete(withCallbacks); n++; }
            return n;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>False for null and for a tween that completed or was killed.</summary>
        public static bool IsActive(this Tween t) => !(t is null) && t.IsActiveTween;
    }

    public static class DOVirtual
    {
        /// <summary>Calls the callback after delay seconds.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback)
            => new Tween(null, delay, () => p => { }).OnComplete(callback);
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float p) => a + (b - a) * p;
        static float Lerp(float a, float b, float p) => a + (b - a) * p;

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
            => new Tween(target, duration, () => { var from = target.position; return p => target.position = Lerp(from, endValue, p); });

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
            => new Tween(target, duration, () =>
            {
                float from = target.position.y;
                return p => { var v = target.position; v.y = Lerp(from, endValue, p); target.position = v; };
            });

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
            => new Tween(target, duration, () => { var from = target.localPosition; return p => target.localPosition = Lerp(from, endValue, p); });

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
            => new Tween(target, duration, () =>
            {
                float from = target.localPosition.y;
                return p => { var v = target.localPosition; v.y = Lerp(from, endValue, p); target.localPosition = v; };
            });

        public static Tween DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
            => new Tween(target, duration, () => { var from = target.localScale; return p => target.localScale = Lerp(from, endValue, p); });

        /// <summary>Swings the scale towards scale + punch and back, dying away, and ends on the starting scale.
        /// elasticity (0..1) is how far it swings past the start on the way back.</summary>
        public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
            => new Tween(target, duration, () =>
            {
                var from = target.localScale;
                float swings = Math.Max(1, vibrato) + 0.5f;
                return p =>
                {
                    if (p >= 1f) { target.localScale = from; return; }
                    float s = (float)Math.Sin(Math.PI * swings * p);
                    if (s < 0f) s *= Mathf.Clamp01(elasticity);
                    target.localScale = from + punch * (s * (1f - p));
                };
            });

        /// <summary>Jitters the scale by up to strength on each axis, vibrato times a second of the tween's length
        /// (dying away when fadeOut), and ends on the starting scale.</summary>
        public static Tween DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
            => new Tween(target, duration, () =>
            {
                var from = target.localScale;
                int shakes = Math.Max(1, (int)Math.Round(vibrato * Math.Max(duration, 0.01f)));
                int shown = -1;
                Vector3 offset = Vector3.zero;
                float spread = Mathf.Clamp(randomness, 0f, 180f) / 180f;
                return p =>
                {
                    if (p >= 1f) { target.localScale = from; return; }
                    int k = (int)(p * shakes);
                    if (k != shown)
                    {
                        shown = k;
                        float sign = k % 2 == 0 ? 1f : -1f;   // alternate, with a random spread around it
                        offset = new Vector3(sign * (1f - spread) + spread * Tween.NextShake(),
                                             sign * (1f - spread) + spread * Tween.NextShake(),
                                             sign * (1f - spread) + spread * Tween.NextShake()) * strength;
                    }
                    target.localScale = from + offset * (fadeOut ? 1f - p : 1f);
                };
            });

        /// <summary>Completes every running tween of this target (OnComplete is called); returns how many.</summary>
        public static int DOComplete(this Component target, bool withCallbacks = false) => Tween.CompleteAll(target, withCallbacks);

        public static Tween DOFade(this Graphic target, float endValue, float duration)
            => new Tween(target, duration, () =>
            {
                float from = target.color.a;
                return p => { var c = target.color; c.a = Lerp(from, endValue, p); target.color = c; };
            });

        public static Tween DOColor(this Graphic target, Color endValue, float duration)
            => new Tween(target, duration, () =>
            {
                var from = target.color;
                return p => target.color = new Color(Lerp(from.r, endValue.r, p), Lerp(from.g, endValue.g, p),
                                                     Lerp(from.b, endValue.b, p), Lerp(from.a, endValue.a, p));
            });

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
            => new Tween(target, duration, () => { float from = target.alpha; return p => target.alpha = Lerp(from, endValue, p); });
    }
}
