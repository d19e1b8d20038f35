// Stand-in for DOTween (DG.Tweening): a tween moves linearly over scaled time from the value it
// starts at to its end value (the ease is stored only), ends on its end value, then runs
// OnComplete; DOKill stops a target's tweens without running OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LogBehaviour
    {
        ErrorsOnly
    }

    /// <summary>
    /// Only Out eases are listed here; DOTween's Ease also has Linear, In and InOut kinds, among
    /// others.
    /// </summary>
    public enum Ease
    {
        OutSine,
        OutQuad,
        OutCubic,
        OutQuart,
        OutQuint,
        OutExpo,
        OutCirc
    }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float elapsed;
        internal Action<float> apply;
        internal Action onComplete;
        internal Ease ease;
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        // The stand-in has no recycling, safe mode or log settings to take.
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
        }

        internal static void Clear()
        {
            tweens.Clear();
        }

        public static Tweener To(Func<Quaternion> getter, Action<Quaternion> setter, Vector3 endValue, float duration)
        {
            Vector3 start = getter().eulerAngles;
            return Start<Tweener>(null, duration, t => setter(Quaternion.Euler(
                Lerp(start.x, endValue.x, t), Lerp(start.y, endValue.y, t), Lerp(start.z, endValue.z, t))));
        }

        internal static float Lerp(float from, float to, float t)
        {
            return from + (to - from) * t;
        }

        internal static T Start<T>(UnityEngine.Object target, float duration, Action<float> apply) where T : Tween, new()
        {
            T tween = new T { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        internal static void Kill(UnityEngine.Object target)
        {
            tweens.RemoveAll(t => ReferenceEquals(t.target, target));
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tweens.Contains(tween)) continue;
                if (!ReferenceEquals(tween.target, null) && tween.target == null)
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += deltaTime;
                float t = tween.duration <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.duration);
                tween.apply(t);
                if (t < 1) continue;
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static T OnComplete<T>(this T tween, Action action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float start = target.color.a;
            return DOTween.Start<Tweener>(target, duration, t => target.color.a = DOTween.Lerp(start, endValue, t));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = target.alpha;
            return DOTween.Start<Tweener>(target, duration, t => target.alpha = DOTween.Lerp(start, endValue, t));
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float start = target.volume;
            return DOTween.Start<Tweener>(target, duration, t => target.volume = DOTween.Lerp(start, endValue, t));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 start = target.localScale;
            return DOTween.Start<Tweener>(target, duration, t => target.localScale = new Vector3(
                DOTween.Lerp(start.x, endValue, t), DOTween.Lerp(start.y, endValue, t), DOTween.Lerp(start.z, endValue, t)));
        }

        /// <summary>
        /// snapping is ignored in this stub, unlike DOTween, which rounds the tweened value to
        /// whole numbers when it is true.
        /// </summary>
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.anchoredPosition.x;
            return DOTween.Start<Tweener>(target, duration, t => target.anchoredPosition.x = DOTween.Lerp(start, endValue, t));
        }

        /// <summary>
        /// Only AudioSource gets DOKill here, and it takes no complete flag; DOTween offers DOKill
        /// on any Component, with an optional flag to complete the tweens first.
        /// </summary>
        public static void DOKill(this AudioSource target)
        {
            DOTween.Kill(target);
        }
    }
}
