// Stand-in for DOTween (DG.Tweening): each shortcut moves its value from where it is to the end value over
// the duration in scaled time, a step each frame; a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Object target;
        internal float duration, elapsed;
        internal Action<float> apply;
    }

    public static class ShortcutExtensions
    {
        static readonly List<Tweener> s_tweens = new List<Tweener>();

        static ShortcutExtensions()
        {
            PlayerLoop.s_updaters.Add(Update);
            PlayerLoop.s_resets.Add(s_tweens.Clear);
        }

        static void Update()
        {
            foreach (Tweener t in s_tweens.ToArray())
            {
                if (!t.target) { s_tweens.Remove(t); continue; }
                t.elapsed += Time.deltaTime;
                // Progress is linear here, k being elapsed time over duration capped at 1, whereas
                // DOTween's default ease is OutQuad. A zero duration ends on the first frame.
                float k = t.duration <= 0f ? 1f : Math.Min(1f, t.elapsed / t.duration);
                t.apply(k);
                if (k >= 1f) s_tweens.Remove(t);
            }
        }

        static Tweener To(Object target, float duration, Action<float> apply)
        {
            // A new tween of the same kind on the same target removes the earlier one here,
            // whereas DOTween runs both unless one is killed.
            s_tweens.RemoveAll(t => ReferenceEquals(t.target, target) && t.apply.Method == apply.Method);
            Tweener tween = new Tweener { target = target, duration = duration, apply = apply };
            s_tweens.Add(tween);
            return tween;
        }

        static Tweener Move(Transform t, Vector3 end, float duration)
        {
            Vector3 from = t.position;
            return To(t, duration, k => t.position = Vector3.Lerp(from, end, k));
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = t.rotation.eulerAngles;
            return To(t, duration, k => t.rotation = Quaternion.Euler(Vector3.Lerp(from, endValue, k)));
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            Vector3 from = t.localPosition;
            return To(t, duration, k => t.localPosition = new Vector3(from.x + (endValue - from.x) * k, t.localPosition.y, t.localPosition.z));
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = t.localScale;
            return To(t, duration, k => t.localScale = Vector3.Lerp(from, endValue, k));
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) { return Move(t, endValue, duration); }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            float from = t.position.y;
            return To(t, duration, k => t.position = new Vector3(t.position.x, from + (endValue - from) * k, t.position.z));
        }

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            Color from = g.color;
            return To(g, duration, k => g.color = new Color(from.r, from.g, from.b, from.a + (endValue - from.a) * k));
        }

        public static Tweener DOFade(this AudioSource s, float endValue, float duration)
        {
            float from = s.volume;
            return To(s, duration, k => s.volume = from + (endValue - from) * k);
        }

        public static Tweener DOColor(this Material m, Color endValue, float duration)
        {
            Color from = m.color;
            return To(m, duration, k => m.color = Color.Lerp(from, endValue, k));
        }
    }
}
