// Stand-in for DOTween (DG.Tweening): a small working replacement that moves the transform frame by
// frame over the duration and calls OnKill when a tween ends or is killed. Its extension methods
// accept a null tween and do nothing, as the library's do.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InCirc, OutQuart, OutSine, OutQuad }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public class Tween
    {
        private static readonly List<Tween> running = new List<Tween>();
        internal Transform target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, active = true, complete;
        internal TweenCallback onKill;
        internal Action<float> apply;

        private static bool hooked;

        internal Tween()
        {
            if (!hooked) Engine.EveryFrame += UpdateAll;
            hooked = true;
            running.Add(this);
        }

        private static void UpdateAll()
        {
            foreach (var t in running.ToList()) t.Update(Time.deltaTime);
            running.RemoveAll(t => !t.active);
        }

        private void Update(float dt)
        {
            if (!active || complete) return;
            if (!target) { active = false; return; }
            elapsed += dt;
            float p = duration <= 0 ? 1 : Math.Min(1f, elapsed / duration);
            apply(Eased(p));
            if (p < 1) return;
            complete = true;
            if (autoKill) Kill(false);
        }

        private float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        internal void Kill(bool completeFirst)
        {
            if (!active) return;
            if (completeFirst && target) apply(1);
            active = false;
            onKill?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(Transform target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
        }
    }

    /// <summary>
    /// Empty here; DOTween's Sequence lets tweens be appended, joined and inserted on one timeline.
    /// </summary>
    public class Sequence : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onKill = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null) t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static void Kill(this Tween t, bool complete = false) => t?.Kill(complete);
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.z;
            return new Tweener(target, duration, p => target.localPosition = new Vector3(target.localPosition.x, target.localPosition.y, from + (endValue - from) * p));
        }

        /// <summary>
        /// snapping is ignored in this stub; in DOTween, true rounds the tweened position to whole
        /// values.
        /// </summary>
        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            var from = target.localPosition;
            return new Tweener(target, duration, p =>
            {
                float seg = p * numJumps % 1f;
                var pos = Vector3.LerpUnclamped(from, endValue, p);
                target.localPosition = pos + new Vector3(0, p >= 1 ? 0 : jumpPower * 4 * seg * (1 - seg), 0);
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var fromQ = target.localRotation;
            var fromE = target.localEulerAngles;
            if (mode == RotateMode.Fast)
            {
                var toQ = Quaternion.Euler(endValue);
                return new Tweener(target, duration, p => target.localRotation = Quaternion.Slerp(fromQ, toQ, p));
            }
            // WorldAxisAdd is treated like LocalAxisAdd and adds endValue to the local Euler
            // angles, while DOTween adds the rotation around world axes.
            var to = mode == RotateMode.FastBeyond360 ? endValue : fromE + endValue;
            return new Tweener(target, duration, p => target.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(fromE, to, p)));
        }

        /// <summary>
        /// elasticity is ignored here; in DOTween it sets how far the punch swings back past the
        /// start.
        /// </summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            var from = target.localEulerAngles;
            return new Tweener(target, duration, p =>
                target.localRotation = Quaternion.Euler(from + punch * ((float)Math.Sin(p * Math.PI * 2 * Math.Max(1, vibrato)) * (1 - p))));
        }
    }
}

namespace DG.Tweening.Core
{
    public static class Debugger
    {
        public static void Log(object message) => Debug.Log(message);
    }
}
