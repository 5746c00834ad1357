// Stand-in for DOTween (namespace DG.Tweening): the shortcuts, settings and sequences that the
// scripts call, with real interpolation and eases. Written from the callers; the engine stand-in
// ticks it once a frame after Update.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public enum Ease { Linear, OutQuad, InBack, OutBack, InOutBounce }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, WorldAxisAdd }
    public enum LogBehaviour { ErrorsOnly }
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative, speedBased, started, killed, paused;
        internal TweenCallback onComplete;

        public float fullPosition { get { return elapsed; } set { elapsed = value; } }
        public bool IsPlaying() => !killed && !paused;
        public Tween Play() { paused = false; return this; }

        internal abstract void Begin();
        internal abstract void Apply(float position);

        internal void Goto(float position, bool complete = false)
        {
            if (!started) { started = true; Begin(); }
            bool finished = complete || duration <= 0 || loops >= 0 && position >= duration * loops;
            int loop = finished ? Math.Max(loops, 1) - 1 : (int)(position / duration);
            float local = finished ? duration : position - loop * duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) local = duration - local;
            Apply(local);
            if (!finished || loops < 0 && !complete) return;
            killed = true;
            if (onComplete == null) return;
            try { onComplete(); }
            catch (Exception e) { Engine.LogException(e); }
        }

        internal void Tick(float dt)
        {
            if (killed || paused) return;
            if (target is UnityEngine.Object o && o == null) { killed = true; return; }
            elapsed += dt;
            Goto(elapsed);
        }
    }

    public sealed class Tweener : Tween
    {
        internal Action begin;
        internal Action<float> apply;
        internal override void Begin() => begin();
        internal override void Apply(float position) => apply(duration > 0 ? Eased(ease, position / duration) : 1);

        static float Eased(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: return (t - 1) * (t - 1) * ((s + 1) * (t - 1) + s) + 1;
                case Ease.InOutBounce: return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;
                default: return t * (2 - t);
            }
        }

        static float OutBounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
            if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
            return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(Tween tween, float at)> _items = new List<(Tween, float)>();
        float _lastAt, _position;

        public Sequence Append(Tween t) => Insert(duration, t);
        public Sequence Join(Tween t) => Insert(_lastAt, t);

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.active.Remove(t);
            _items.Add((t, atPosition));
            _lastAt = atPosition;
            duration = Math.Max(duration, atPosition + t.duration);
            return this;
        }

        public float Duration(bool includeLoops = true) => duration;

        internal override void Begin() { }

        // Forwards, the parts run in order, so each one starts where the one before it ended;
        // backwards (a yoyo), in reverse order.
        internal override void Apply(float position)
        {
            var items = _items.OrderBy(i => i.at).ToList();
            if (position < _position) items.Reverse();
            _position = position;
            foreach (var (tween, at) in items)
                if (position >= at || tween.started)
                {
                    if (!tween.started) { tween.started = true; tween.Begin(); }
                    tween.Apply(Mathf.Clamp(position - at, 0, tween.duration));
                }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { }

        internal static void Tick(float dt)
        {
            foreach (var t in active.ToList()) t.Tick(dt);
            active.RemoveAll(t => t.killed);
        }

        internal static void KillDead() => active.RemoveAll(t => t.target is UnityEngine.Object o && o == null);

        public static Sequence Sequence()
        {
            var s = new Sequence();
            active.Add(s);
            return s;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Make(null, () => getter(), v => setter(v), endValue, duration, (a, b, p) => a + (b - a) * p, (a, b) => a + b, (a, b) => Math.Abs(b - a));

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Make(null, () => getter(), v => setter(v), endValue, duration, Vector3.Lerp, (a, b) => a + b, Vector3.Distance);

        /// <summary>Reads the start value when the tween first runs; relative adds the end to it;
        /// speed-based turns the duration into units per second.</summary>
        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, float> distance)
        {
            var t = new Tweener { target = target, duration = duration };
            T from = default(T), to = end;
            t.begin = () =>
            {
                from = get();
                to = t.relative ? add(from, end) : end;
                if (t.speedBased) t.duration = duration > 0 ? distance(from, to) / duration : 0;
            };
            t.apply = p => set(lerp(from, to, p));
            active.Add(t);
            return t;
        }

        internal static int Kill(object target, bool complete, bool rewind = false)
        {
            var found = active.Where(t => t.target == target && !t.killed).ToList();
            foreach (var t in found)
            {
                if (rewind) { if (t.started) t.Apply(0); t.elapsed = 0; t.paused = true; continue; }
                if (complete) t.Goto(t.duration, true);
                t.killed = true;
            }
            return found.Count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener V3(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) =>
            DOTween.Make(target, get, set, end, duration, Vector3.Lerp, (a, b) => a + b, Vector3.Distance);

        static Tweener F(object target, Func<float> get, Action<float> set, float end, float duration) =>
            DOTween.To(() => get(), v => set(v), end, duration).Target(target);

        static Tweener Target(this Tweener t, object target) { t.target = target; return t; }

        public static Tweener DOMove(this Transform t, Vector3 end, float duration) => V3(t, () => t.position, v => t.position = v, end, duration);
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) => V3(t, () => t.localPosition, v => t.localPosition = v, end, duration);
        public static Tweener DOScale(this Transform t, Vector3 end, float duration) => V3(t, () => t.localScale, v => t.localScale = v, end, duration);
        public static Tweener DOScale(this Transform t, float end, float duration) => t.DOScale(Vector3.one * end, duration);

        public static Tweener DOMoveX(this Transform t, float end, float duration) =>
            F(t, () => t.position.x, v => { var p = t.position; p.x = v; t.position = p; }, end, duration);
        public static Tweener DOMoveY(this Transform t, float end, float duration) =>
            F(t, () => t.position.y, v => { var p = t.position; p.y = v; t.position = p; }, end, duration);
        public static Tweener DOLocalMoveX(this Transform t, float end, float duration) =>
            F(t, () => t.localPosition.x, v => { var p = t.localPosition; p.x = v; t.localPosition = p; }, end, duration);
        public static Tweener DOLocalMoveY(this Transform t, float end, float duration) =>
            F(t, () => t.localPosition.y, v => { var p = t.localPosition; p.y = v; t.localPosition = p; }, end, duration);
        public static Tweener DOScaleY(this Transform t, float end, float duration) =>
            F(t, () => t.localScale.y, v => { var s = t.localScale; s.y = v; t.localScale = s; }, end, duration);

        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, () => t.rotation, q => t.rotation = q, end, duration, mode);
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, () => t.localRotation, q => t.localRotation = q, end, duration, mode);

        // Fast takes the shortest way to the end angles; WorldAxisAdd turns by the given angles.
        static Tweener Rotate(Transform t, Func<Quaternion> get, Action<Quaternion> set, Vector3 end, float duration, RotateMode mode) =>
            DOTween.Make(t, get, set, Quaternion.Euler(end), duration, (from, to, p) =>
            {
                if (mode == RotateMode.WorldAxisAdd) return Quaternion.Euler(end * p) * from;
                Vector3 a = from.eulerAngles;
                return Quaternion.Euler(a + new Vector3(Delta(a.x, end.x), Delta(a.y, end.y), Delta(a.z, end.z)) * p);
            }, (a, b) => b * a, (a, b) => 0);

        static float Delta(float from, float to) => ((to - from) % 360 + 540) % 360 - 180;

        // The scale swings around its start and comes back to it.
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            DOTween.Make(t, () => t.localScale, v => t.localScale = v, t.localScale, duration,
                (from, to, p) => from + Vector3.one * (strength * (fadeOut ? 1 - p : 1) * (float)Math.Sin(p * vibrato * Math.PI)),
                (a, b) => b, (a, b) => 0).SetEase(Ease.Linear);

        public static Tweener DOColor(this SpriteRenderer r, Color end, float duration) =>
            DOTween.Make(r, () => r.color, c => r.color = c, end, duration, Color.Lerp, (a, b) => b, (a, b) => 0);
        public static Tweener DOFade(this AudioSource s, float end, float duration) => F(s, () => s.volume, v => s.volume = v, end, duration);
        public static Tweener DOPitch(this AudioSource s, float end, float duration) => F(s, () => s.pitch, v => s.pitch = v, end, duration);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DORewind(this Component target) => DOTween.Kill(target, false, true);
    }
}
