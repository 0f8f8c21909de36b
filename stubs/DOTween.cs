// Stand-in for DOTween (DG.Tweening): a plain replacement written from the callers in src/, with
// only the members src/ calls. The engine stand-in updates the tweens once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InBack,
        OutBack,
        InElastic,
    }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal Ease ease = Ease.Linear;

        internal abstract bool Dead { get; }

        // Advances by dt seconds; true once the end is reached.
        internal abstract bool Advance(float dt);
    }

    /// <summary>
    /// Moves one Vector3 of a transform from the value it has at the first update to its end value.
    /// </summary>
    public class Tweener : Tween
    {
        readonly Transform target;
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Func<Vector3, Vector3> end;
        readonly float duration;
        float elapsed = -1;
        Vector3 from;
        Vector3 to;

        internal Tweener(Transform target, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, float duration)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.end = end;
            this.duration = duration;
            DOTween.tweens.Add(this);
        }

        internal override bool Dead => target == null;

        internal override bool Advance(float dt)
        {
            if (elapsed < 0)
            {
                elapsed = 0;
                from = get();
                to = end(from);
            }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            set(from + (to - from) * Eased(t));
            return t >= 1;
        }

        float Eased(float t)
        {
            const float back = 1.70158f;
            switch (ease)
            {
                case Ease.InBack:
                    return (back + 1) * t * t * t - back * t * t;
                case Ease.OutBack:
                    return 1 + (back + 1) * (t - 1) * (t - 1) * (t - 1) + back * (t - 1) * (t - 1);
                case Ease.InElastic:
                    return t <= 0 || t >= 1 ? t : -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((10 * t - 10.75) * 2 * Math.PI / 3));
                default:
                    return t;
            }
        }
    }

    /// <summary>
    /// Runs its steps in turn: appended tweens (taken out of independent play), waits and calls.
    /// </summary>
    public class Sequence : Tween
    {
        readonly List<object> steps = new List<object>();
        float waited;

        internal override bool Dead => steps.FirstOrDefault() is Tween t && t.Dead;

        public Sequence Append(Tween tween)
        {
            DOTween.tweens.Remove(tween);
            steps.Add(tween);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            steps.Add(interval);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            steps.Add(callback);
            return this;
        }

        internal override bool Advance(float dt)
        {
            while (steps.Count > 0)
            {
                if (steps[0] is Tween tween)
                {
                    if (!tween.Advance(dt))
                    {
                        return false;
                    }
                    tween.onComplete?.Invoke();
                }
                else if (steps[0] is float interval)
                {
                    waited += dt;
                    if (waited < interval)
                    {
                        return false;
                    }
                    waited = 0;
                }
                else
                {
                    ((TweenCallback)steps[0])();
                }
                steps.RemoveAt(0);
                dt = 0;
            }
            return true;
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            tweens.Add(sequence);
            return sequence;
        }

        // In the order the tweens were made; one whose target is gone is dropped without onComplete.
        internal static void Update(float dt)
        {
            foreach (Tween tween in tweens.ToList())
            {
                if (!tweens.Contains(tween))
                {
                    continue;
                }
                if (tween.Dead)
                {
                    tweens.Remove(tween);
                }
                else if (Engine.Guard(() => tween.Advance(dt)))
                {
                    tweens.Remove(tween);
                    Engine.Guard(() => tween.onComplete?.Invoke());
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.position, v => target.position = v, _ => endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localPosition, v => target.localPosition = v, _ => endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, () => target.localPosition, v => target.localPosition = v, v => new Vector3(v.x, endValue, v.z), duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v, _ => new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v, v => new Vector3(v.x, endValue, v.z), duration);
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }
    }
}
