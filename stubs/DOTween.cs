// A small working replacement of the DOTween calls that the game's scripts make. A tween waits out
// its delay, then goes from the value at that moment to its target over its duration along its
// ease, ends exactly on the target and calls OnComplete once. Kill and DOKill stop tweens without
// completing them. The stand-in player loop steps every tween once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, InOutQuad, OutQuint, InOutQuint, OutExpo, OutBack, OutElastic }

    public abstract class Tween {
        internal object target;
        internal float delay, duration;
        internal double elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool killed;

        internal Tween(object target, float duration) {
            this.target = target;
            this.duration = duration;
            DOTween.tweens.Add(this);
        }

        /// <summary>
        /// Real DOTween's Kill takes an optional complete flag that first sends the tween to its
        /// end and fires OnComplete; this stub has no such flag and only stops it.
        /// </summary>
        public void Kill() => killed = true;

        /// <summary>Steps the tween; true once it has ended or was killed.</summary>
        internal bool Step(float step) {
            if (killed) return true;
            if (delay > 0) {
                delay -= step;
                if (delay > 0) return false;
                step = -delay;
                delay = 0;
            }
            elapsed += step;
            bool done = elapsed >= duration - 1e-5;
            Apply(done ? 1f : (float)(elapsed / duration));
            if (!done) return false;
            killed = true;
            onComplete?.Invoke();
            return true;
        }

        /// <summary>Sets the value for the given part of the duration, from 0 to 1.</summary>
        internal abstract void Apply(float part);
    }

    public class Tweener : Tween {
        readonly Func<Action<float>> begin;
        Action<float> setter;

        /// <summary>begin reads the value at the start and gives the setter for an eased part.</summary>
        internal Tweener(object target, float duration, Func<Action<float>> begin) : base(target, duration) {
            this.begin = begin;
        }

        internal override void Apply(float part) {
            if (setter == null) setter = begin();
            setter(part >= 1f ? 1f : Eases.Evaluate(ease, part));
        }
    }

    public class Sequence : Tween {
        readonly List<(float at, TweenCallback callback)> callbacks = new List<(float, TweenCallback)>();
        int called;

        internal Sequence() : base(null, 0f) { ease = Ease.Linear; }

        public Sequence AppendInterval(float interval) {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) {
            callbacks.Add((duration, callback));
            return this;
        }

        internal override void Apply(float part) {
            while (called < callbacks.Count && (part >= 1f || callbacks[called].at <= elapsed)) callbacks[called++].callback();
        }
    }

    public static class DOTween {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        internal static void Step(float step) {
            foreach (Tween tween in tweens.ToArray()) {
                if (tween.Step(step)) tweens.Remove(tween);
            }
        }

        internal static int Kill(object target) {
            int count = 0;
            foreach (Tween tween in tweens) {
                if (tween.target != target || tween.killed) continue;
                tween.killed = true;
                count++;
            }
            return count;
        }

        internal static void Clear() => tweens.Clear();
    }

    public static class TweenSettingsExtensions {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween { tween.ease = ease; return tween; }
        public static T SetDelay<T>(this T tween, float delay) where T : Tween { tween.delay = delay; return tween; }
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween { tween.onComplete = action; return tween; }
    }

    public static class ShortcutExtensions {
        static float Lerp(float from, float to, float t) => from * (1 - t) + to * t;

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () => {
                Vector3 from = target.localScale;
                return t => target.localScale = Vector3.LerpUnclamped(from, endValue, t);
            });

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            new Tweener(target, duration, () => {
                float from = target.localPosition.x;
                return t => target.localPosition = new Vector3(Lerp(from, endValue, t), target.localPosition.y, target.localPosition.z);
            });

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            new Tweener(target, duration, () => {
                float from = target.localPosition.y;
                return t => target.localPosition = new Vector3(target.localPosition.x, Lerp(from, endValue, t), target.localPosition.z);
            });

        /// <summary>Moves to endValue while hopping numJumps times, each jumpPower high.</summary>
        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration) =>
            new Tweener(target, duration, () => {
                // Real DOTween builds a jump as a Sequence and returns that; this stub returns a
                // Tweener whose hops are sine arcs on y added to a straight move, so the path's
                // shape differs.
                Vector3 from = target.localPosition;
                return t => target.localPosition = Vector3.LerpUnclamped(from, endValue, t)
                    + new Vector3(0, jumpPower * Mathf.Sin(Mathf.PI * (t * numJumps % 1f)), 0);
            });

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () => {
                Quaternion from = target.localRotation;
                return t => target.localRotation = Quaternion.SlerpUnclamped(from, Quaternion.Euler(endValue), t);
            });

        /// <summary>
        /// The snapping argument is ignored here: real DOTween rounds the values to whole numbers
        /// when it is true, while this stub always sets the exact interpolated position.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () => {
                Vector2 from = target.anchoredPosition;
                return t => target.anchoredPosition = new Vector2(Lerp(from.x, endValue.x, t), Lerp(from.y, endValue.y, t));
            });

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration) =>
            new Tweener(target, duration, () => {
                float from = target.anchoredPosition.x;
                return t => target.anchoredPosition = new Vector2(Lerp(from, endValue, t), target.anchoredPosition.y);
            });

        public static Tweener DOColor(this Image target, Color endValue, float duration) =>
            new Tweener(target, duration, () => {
                Color from = target.color;
                return t => target.color = Color.LerpUnclamped(from, endValue, t);
            });

        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            new Tweener(target, duration, () => {
                float from = target.color.a;
                return t => target.color = new Color(target.color.r, target.color.g, target.color.b, Lerp(from, endValue, t));
            });

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            new Tweener(target, duration, () => {
                float from = target.alpha;
                return t => target.alpha = Lerp(from, endValue, t);
            });

        /// <summary>
        /// Real DOTween's DOKill also takes an optional complete flag that ends tweens and fires
        /// OnComplete; this stub has no such flag and only stops them.
        /// </summary>
        public static int DOKill(this Component target) => DOTween.Kill(target);
    }

    static class Eases {
        public static float Evaluate(Ease ease, float t) {
            switch (ease) {
                case Ease.Linear: return t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - Pow(-2 * t + 2, 2) / 2;
                case Ease.OutQuint: return 1 - Pow(1 - t, 5);
                case Ease.InOutQuint: return t < 0.5f ? 16 * Pow(t, 5) : 1 - Pow(-2 * t + 2, 5) / 2;
                case Ease.OutExpo: return 1 - Pow(2, -10 * t);
                case Ease.OutBack: return 1 + 2.70158f * Pow(t - 1, 3) + 1.70158f * Pow(t - 1, 2);
                case Ease.OutElastic: return t <= 0 ? 0 : Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * 2 * Mathf.PI / 3) + 1;
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        static float Pow(float x, float y) => (float)Math.Pow(x, y);
    }
}
