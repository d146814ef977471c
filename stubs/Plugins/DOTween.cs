// Stand-in for DOTween: the transform tweens that the game's scripts call. A tween moves its
// target linearly over its duration as frames pass. It is not DOTween.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public class Tween
    {
        internal static readonly List<Tween> all = new();
        private readonly Transform target;
        private readonly float duration;
        private readonly Action<float> apply;
        private float elapsed;
        private bool killed;
        private Action onUpdate;
        private Action onComplete;

        internal Tween(Transform target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            all.Add(this);
        }

        /// <summary>
        /// The ease is ignored, so every tween here moves linearly; DOTween applies the chosen ease
        /// curve instead.
        /// </summary>
        public Tween SetEase(Ease ease) => this;

        public Tween OnUpdate(Action action)
        {
            onUpdate = action;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        internal static void Kill(Transform target) => all.ForEach(t => t.killed |= t.target == target);

        internal static void UpdateAll(float deltaTime)
        {
            foreach (var tween in all.ToList())
            {
                // A destroyed object's tweens stop.
                tween.killed |= tween.target == null;
                if (tween.killed)
                    continue;
                tween.elapsed = Math.Min(tween.elapsed + deltaTime, tween.duration);
                try
                {
                    tween.apply(tween.duration > 0 ? tween.elapsed / tween.duration : 1);
                    tween.onUpdate?.Invoke();
                    if (tween.elapsed >= tween.duration)
                    {
                        tween.killed = true;
                        tween.onComplete?.Invoke();
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
            all.RemoveAll(t => t.killed);
        }
    }

    public static class ShortcutExtensions
    {
        // Stops the target's tweens without completing them.
        public static void DOKill(this Transform target) => Tween.Kill(target);

        /// <summary>
        /// With no ease set, the move here is linear, while DOTween's default ease is OutQuad.
        /// </summary>
        public static Tween DOMoveX(this Transform target, float endValue, float duration) =>
            Move(target, target.position.x, endValue, duration, (p, x) => new Vector3(x, p.y, p.z));

        public static Tween DOMoveZ(this Transform target, float endValue, float duration) =>
            Move(target, target.position.z, endValue, duration, (p, z) => new Vector3(p.x, p.y, z));

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localScale;
            return new Tween(target, duration, k => target.localScale = Lerp(from, endValue, k));
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localPosition;
            return new Tween(target, duration, k => target.localPosition = Lerp(from, endValue, k));
        }

        // Moves one axis of the world position, leaving the others as they are at each step.
        private static Tween Move(Transform target, float from, float endValue, float duration, Func<Vector3, float, Vector3> withAxis) =>
            new(target, duration, k => target.position = withAxis(target.position, from + (endValue - from) * k));

        private static Vector3 Lerp(Vector3 a, Vector3 b, float k) =>
            new(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k);
    }
}
