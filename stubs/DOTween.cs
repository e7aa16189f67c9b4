// Stand-in for DOTween (DG.Tweening): tweens of the values the scripts animate, advanced once a frame on the engine's player loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only seven eases exist here, while DOTween's Ease enum has many more, so any other ease name
    /// will not compile against this stub.
    /// </summary>
    public enum Ease { Linear, OutQuad, InOutQuad, InCubic, InBack, OutBack, OutBounce }

    public enum LoopType { Restart, Yoyo }

    public enum PathType { Linear }

    public enum PathMode { Full3D }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool independentUpdate;
        internal bool active = true;
        internal bool playing = true;
        internal bool started;
        internal float waited;
        internal float elapsed;
        internal Action onStart, onUpdate, onComplete;

        internal abstract void Startup();
        internal abstract void Apply(float k);

        /// <summary>
        /// Pause and Play return the base Tween, so Tweener setters cannot be chained after them;
        /// in DOTween they return the caller's own tween type.
        /// </summary>
        public Tween Pause()
        {
            playing = false;
            return this;
        }

        public Tween Play()
        {
            playing = true;
            return this;
        }

        internal void Advance(float dt)
        {
            if (target is UnityEngine.Object obj && obj == null)
            {
                Kill();
                return;
            }
            if (!playing)
                return;
            if (!started)
            {
                waited += dt;
                if (waited < delay)
                    return;
                dt = waited - delay;
                Begin();
                if (!active)
                    return;
            }
            elapsed += dt;
            bool done = duration <= 0 || (loops > 0 && elapsed >= duration * loops);
            int loop;
            float k;
            if (done)
            {
                loop = loops > 0 ? loops - 1 : 0;
                k = 1;
            }
            else
            {
                loop = (int)(elapsed / duration);
                k = (elapsed - loop * duration) / duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                k = 1 - k;
            Apply(Evaluate(ease, k));
            if (onUpdate != null)
                onUpdate();
            if (done && active)
            {
                Kill();
                if (onComplete != null)
                    onComplete();
            }
        }

        /// <summary>
        /// A tween set to loop forever (loops of -1) still completes here, whereas DOTween's
        /// Complete leaves an infinitely looping tween running.
        /// </summary>
        internal void Complete()
        {
            if (!started)
                Begin();
            int last = loops > 0 ? loops - 1 : 0;
            Apply(loopType == LoopType.Yoyo && last % 2 == 1 ? 0 : 1);
            Kill();
            if (onComplete != null)
                onComplete();
        }

        internal void Kill()
        {
            active = false;
            DOTween.tweens.Remove(this);
        }

        void Begin()
        {
            started = true;
            Startup();
            if (onStart != null)
                onStart();
        }

        static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.InBack:
                    return t * t * ((s + 1) * t - s);
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f)
                        return 7.5625f * t * t;
                    if (t < 2 / 2.75f)
                    {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f)
                    {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return -t * (t - 2);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        public abstract Tweener ChangeStartValue(object newStartValue);

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            this.loops = loops == 0 ? 1 : loops;
            this.loopType = loopType;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tweener SetTarget(object target)
        {
            this.target = target;
            return this;
        }

        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            independentUpdate = isIndependentUpdate;
            return this;
        }

        public Tweener OnStart(Action action)
        {
            onStart = action;
            return this;
        }

        public Tweener OnUpdate(Action action)
        {
            onUpdate = action;
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }
    }

    sealed class TweenerCore<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly T end;
        T start;
        bool startGiven;

        internal TweenerCore(object target, Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Startup()
        {
            if (!startGiven)
                start = getter();
        }

        internal override void Apply(float k)
        {
            setter(lerp(start, end, k));
        }

        public override Tweener ChangeStartValue(object newStartValue)
        {
            start = (T)newStartValue;
            startGiven = true;
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.TweenUpdate += Update;
            Engine.Resetting += KillAll;
        }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return Make(null, getter, setter, endValue, duration, LerpFloat);
        }

        /// <summary>
        /// Matches tweens by target reference only, since this stub has no tween ids; DOTween also
        /// matches a tween's id.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active || !ReferenceEquals(tween.target, targetOrId))
                    continue;
                if (complete)
                    tween.Complete();
                else
                    tween.Kill();
                count++;
            }
            return count;
        }

        public static int TotalPlayingTweens()
        {
            return PlayingTweens().Count;
        }

        /// <summary>
        /// Gives an empty list when nothing is playing, where DOTween gives null.
        /// </summary>
        public static List<Tween> PlayingTweens()
        {
            return tweens.FindAll(t => t.active && t.playing);
        }

        internal static Tweener Make<T>(object target, Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            var tween = new TweenerCore<T>(target, getter, setter, end, duration, lerp);
            tweens.Add(tween);
            return tween;
        }

        internal static float LerpFloat(float a, float b, float k)
        {
            return a + (b - a) * k;
        }

        internal static Vector3 LerpVector(Vector3 a, Vector3 b, float k)
        {
            return a + (b - a) * k;
        }

        internal static Color LerpColor(Color a, Color b, float k)
        {
            return new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k);
        }

        static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.active)
                    tween.Advance(tween.independentUpdate ? unscaledDeltaTime : deltaTime);
            }
        }

        static void KillAll()
        {
            foreach (Tween tween in tweens)
                tween.active = false;
            tweens.Clear();
        }
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, DOTween.LerpVector);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, () => target.position, v => target.position = v, endValue, duration, DOTween.LerpVector);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(target, () => target.position.x, x =>
            {
                Vector3 p = target.position;
                p.x = snapping ? (float)Math.Round(x) : x;
                target.position = p;
            }, endValue, duration, DOTween.LerpFloat);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration, DOTween.LerpFloat);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, (a, b, k) =>
                new Vector3(a.x + Shortest(a.x, b.x) * k, a.y + Shortest(a.y, b.y) * k, a.z + Shortest(a.z, b.z) * k));
        }

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            Vector3[] points = null;
            return DOTween.Make(target, () =>
            {
                points = new Vector3[path.Length + 1];
                points[0] = target.position;
                path.CopyTo(points, 1);
                return 0f;
            }, k => target.position = PointOnPath(points, k), 1f, duration, DOTween.LerpFloat);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.alpha, a => target.alpha = a, endValue, duration, DOTween.LerpFloat);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, DOTween.LerpFloat);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, DOTween.LerpFloat);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration, DOTween.LerpFloat);
        }

        public static Tweener DOColor(this Camera target, Color endValue, float duration)
        {
            return DOTween.Make(target, () => target.backgroundColor, c => target.backgroundColor = c, endValue, duration, DOTween.LerpColor);
        }

        static float Shortest(float from, float to)
        {
            float d = (to - from) % 360;
            if (d > 180)
                d -= 360;
            else if (d < -180)
                d += 360;
            return d;
        }

        static Vector3 PointOnPath(Vector3[] points, float k)
        {
            float total = 0;
            for (int i = 1; i < points.Length; i++)
                total += Vector3.Distance(points[i - 1], points[i]);
            float d = total * k;
            for (int i = 1; i < points.Length; i++)
            {
                float segment = Vector3.Distance(points[i - 1], points[i]);
                if (segment > 0 && (d <= segment || i == points.Length - 1))
                    return points[i - 1] + (points[i] - points[i - 1]) * (d / segment);
                d -= segment;
            }
            return points[points.Length - 1];
        }
    }
}
