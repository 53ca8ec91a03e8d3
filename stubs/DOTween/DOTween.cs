// Stand-in for DOTween (DG.Tweening): tweens that really interpolate over the engine's simulated time,
// with eases, loops, delayed calls and completion callbacks. A tween whose target is destroyed is
// killed without callbacks (safe mode); an exception in a callback is logged and the tween goes on.
// Init reads the project's DOTweenSettings from Resources (whether tweens ignore Time.timeScale).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Every tween sits in one list, which is advanced after each engine update. Once any delay has
    /// run out, a tween reads its start value, eases its progress and writes the value. It is
    /// dropped when finished or when its target is destroyed. The fluent extension methods only set
    /// fields, so they take effect on the next update.
    /// </summary>
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// This Ease has only these nine members, while DOTween's own Ease has many more, such as
    /// InOutSine. Any ease without a case in Eased, Unset included, is eased as OutQuad.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InQuad, OutQuad, InCubic, OutCubic, OutBack }
    /// <summary>
    /// DOTween also has LoopType.Incremental, which this enum lacks.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    public abstract class Tween
    {
        internal float duration, elapsed, delay, overshoot = 1.70158f;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool ignoreTimeScale = DOTween.defaultTimeScaleIndependent, started;
        internal UnityEngine.Object target;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onComplete, onStepComplete;

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InQuad: return t * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return (t - 1) * (t - 1) * (t - 1) + 1;
                case Ease.OutBack: return (t - 1) * (t - 1) * ((overshoot + 1) * (t - 1) + overshoot) + 1;
                default: return -t * (t - 2);
            }
        }

        /// <summary>Advances the tween; returns false once it is finished or killed.</summary>
        internal bool Update()
        {
            if (!ReferenceEquals(target, null) && !target) return false;
            if (delay > 0)
            {
                // The delay counts down first; the tween starts (and takes its from value) after it.
                delay -= ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                return true;
            }
            if (!started)
            {
                started = true;
                Call(begin);
            }
            int before = duration <= 0 ? 0 : (int)(elapsed / duration);
            elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            bool finished = loops >= 0 && (duration <= 0 || elapsed >= duration * loops);
            int after = finished ? loops : (int)(elapsed / duration);
            float local = finished ? 1 : (elapsed - after * duration) / duration;
            bool backwards = loopType == LoopType.Yoyo && (finished ? loops % 2 == 0 : after % 2 == 1);
            Call(() => apply?.Invoke(Eased(backwards ? 1 - local : local)));
            for (int i = before; i < after; i++) Call(() => onStepComplete?.Invoke());
            if (finished) Call(() => onComplete?.Invoke());
            return !finished;
        }

        static void Call(Action action)
        {
            try { action?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public class Tweener : Tween { }

    /// <summary>
    /// Unlike DOTween's Sequence, this one has no Append, Join or Insert. It is only a tween with a
    /// duration, as DOVirtual.DelayedCall builds it.
    /// </summary>
    public sealed class Sequence : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        public static bool defaultTimeScaleIndependent;

        sealed class Settings : IDOTweenInit
        {
            public bool defaultTimeScaleIndependent = false;

            /// <summary>
            /// Only logs the capacities here, while DOTween uses them to size its tweener and
            /// sequence pools.
            /// </summary>
            public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity)
            {
                Engine.Log("[tween] capacity " + tweenersCapacity + " tweeners, " + sequencesCapacity + " sequences");
                return this;
            }
        }

        /// <summary>
        /// The three arguments are only logged here, while DOTween applies them to recycling, safe
        /// mode and logging. Safe mode holds here whatever useSafeMode says.
        /// </summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            Hook();
            TextAsset asset = Resources.Load<TextAsset>("DOTweenSettings");
            Settings settings = asset ? JsonUtility.FromJson<Settings>(asset.text) : new Settings();
            defaultTimeScaleIndependent = settings.defaultTimeScaleIndependent;
            Engine.Log("[tween] DOTween initialized, safe mode " + (useSafeMode ?? true) + ", log " + (logBehaviour ?? LogBehaviour.Default)
                + ", time scale independent " + defaultTimeScaleIndependent);
            return settings;
        }

        static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Engine.AfterUpdate += () =>
            {
                foreach (Tween t in tweens.ToArray())
                    if (!t.Update()) tweens.Remove(t);
            };
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            Hook();
            tweens.Add(tween);
            return tween;
        }

        public static Sequence Sequence() => Add(new Sequence());

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return Add(new Tweener { duration = duration, begin = () => from = getter(), apply = t => setter(from + (endValue - from) * t) });
        }
    }

    public static class DOVirtual
    {
        /// <summary>The callback runs at the end of each loop; OnComplete after the last one.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Add(new Sequence { duration = delay, ease = Ease.Linear, onStepComplete = callback, ignoreTimeScale = ignoreTimeScale });
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Vector(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool[] axes)
        {
            Vector3 from = default;
            return DOTween.Add(new Tweener
            {
                target = target, duration = duration,
                begin = () => from = get(),
                apply = t =>
                {
                    Vector3 v = get(), lerp = Vector3.Lerp(from, end, t);
                    set(new Vector3(axes[0] ? lerp.x : v.x, axes[1] ? lerp.y : v.y, axes[2] ? lerp.z : v.z));
                }
            });
        }

        static readonly bool[] XYZ = { true, true, true }, X = { true, false, false }, Y = { false, true, false };

        /// <summary>
        /// Every shortcut here ignores snapping, while DOTween rounds the tweened values to whole
        /// numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => Vector(target, () => target.position, v => target.position = v, endValue, duration, XYZ);
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) => Vector(target, () => target.position, v => target.position = v, new Vector3(endValue, 0), duration, X);
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) => Vector(target, () => target.position, v => target.position = v, new Vector3(0, endValue), duration, Y);
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, XYZ);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) => Vector(target, () => target.localPosition, v => target.localPosition = v, new Vector3(endValue, 0), duration, X);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) => Vector(target, () => target.localPosition, v => target.localPosition = v, new Vector3(0, endValue), duration, Y);
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) => Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration, XYZ);
        public static Tweener DOScale(this Transform target, float endValue, float duration) => DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScaleX(this Transform target, float endValue, float duration) => Vector(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, 0), duration, X);
        public static Tweener DOScaleY(this Transform target, float endValue, float duration) => Vector(target, () => target.localScale, v => target.localScale = v, new Vector3(0, endValue), duration, Y);

        static Tweener Rotate(Transform target, bool local, Vector3 end, float duration, RotateMode mode)
        {
            Vector3 from = default, delta = default;
            return DOTween.Add(new Tweener
            {
                target = target, duration = duration,
                begin = () =>
                {
                    from = local ? target.localEulerAngles : target.eulerAngles;
                    delta = mode == RotateMode.FastBeyond360 ? end - from
                        : new Vector3(Mathf.DeltaAngle(from.x, end.x), Mathf.DeltaAngle(from.y, end.y), Mathf.DeltaAngle(from.z, end.z));
                },
                apply = t =>
                {
                    if (local) target.localEulerAngles = from + delta * t;
                    else target.eulerAngles = from + delta * t;
                }
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(target, false, endValue, duration, mode);
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(target, true, endValue, duration, mode);

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.Add(new Tweener { target = target, duration = duration, begin = () => from = target.orthographicSize, apply = t => target.orthographicSize = from + (endValue - from) * t });
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color from = default;
            return DOTween.Add(new Tweener { target = target, duration = duration, begin = () => from = target.color, apply = t => target.color = Color.Lerp(from, endValue, t) });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; t.overshoot = overshoot; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.ignoreTimeScale = isIndependentUpdate; return t; }
    }
}
