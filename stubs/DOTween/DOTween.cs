// Stand-in for DOTween: linear tweens, advanced each frame by one hidden driver object.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// A tween from its start value, read when it was made, to its end value.
    /// </summary>
    public class Tween
    {
        internal Action<float> apply;
        internal object target;
        internal float duration, elapsed;
        TweenCallback onComplete;

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>
        /// Moves on by one frame; on reaching the end value the tween is removed and its callback runs.
        /// </summary>
        internal void Advance()
        {
            elapsed += Time.deltaTime;
            float progress = duration <= 0 ? 1 : Math.Min(1, (float)Math.Round(elapsed / duration, 4));
            apply(progress);
            if (progress >= 1)
            {
                DOTween.tweens.Remove(this);
                onComplete?.Invoke();
            }
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// Drops the running tweens of target without completing them.
        /// </summary>
        public static void Kill(object target)
        {
            tweens.RemoveAll(tween => tween.target == target);
        }

        internal static Tween Add(object target, Action<float> apply, float duration)
        {
            if (GameObject.Find("[DOTween]") == null)
            {
                tweens.Clear();
                new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            Tween tween = new Tween { target = target, apply = apply, duration = duration };
            tweens.Add(tween);
            return tween;
        }
    }

    /// <summary>
    /// The hidden driver that advances the tweens.
    /// </summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            foreach (Tween tween in DOTween.tweens.ToList())
            {
                if (DOTween.tweens.Contains(tween))
                {
                    tween.Advance();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            return DOTween.Add(target, t => target.localPosition = Vector3.Lerp(start, endValue, t), duration);
        }

        /// <summary>
        /// Turns the local Euler angles linearly.
        /// </summary>
        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localRotation.eulerAngles;
            return DOTween.Add(target, t =>
            {
                Vector3 euler = Vector3.Lerp(start, endValue, t);
                target.localRotation = Quaternion.Euler(euler.x, euler.y, euler.z);
            }, duration);
        }

        /// <summary>
        /// The stand-in has local space only, so this turns as DOLocalRotate does.
        /// </summary>
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return target.DOLocalRotate(endValue, duration);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return DOTween.Add(target, t => target.localScale = Vector3.Lerp(start, endValue, t), duration);
        }

        public static Tween DOColor(this Graphic target, Color endValue, float duration)
        {
            Color start = target.color;
            return DOTween.Add(target, t => target.color = Color.Lerp(start, endValue, t), duration);
        }

        public static Tween DOFade(this Graphic target, float endValue, float duration)
        {
            Color start = target.color;
            return target.DOColor(new Color(start.r, start.g, start.b, endValue), duration);
        }
    }
}
