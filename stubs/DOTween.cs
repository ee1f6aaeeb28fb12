// Stand-in for DOTween: DOMove and DOLocalMoveX tweens, linear over their duration in game time,
// advanced each frame by the Engine; the end value is set exactly, then OnComplete's callback runs.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        readonly float duration;
        readonly Action<float> set;
        float elapsed;
        TweenCallback onComplete;

        /// <summary>set takes the share of the way done, 0 to 1, and must give the end value at 1.</summary>
        internal Tweener(float duration, Action<float> set)
        {
            this.duration = duration;
            this.set = set;
            Engine.tweens.Add(this);
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal void Step()
        {
            elapsed += Time.deltaTime;
            float done = elapsed >= duration - 1e-4f ? 1 : elapsed / duration;
            set(done);
            if (done < 1) return;
            Engine.tweens.Remove(this);
            onComplete?.Invoke();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return new Tweener(duration, done => target.position = done == 1 ? endValue : from + (endValue - from) * done);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.x;
            return new Tweener(duration, done => target.localPosition.x = done == 1 ? endValue : from + (endValue - from) * done);
        }
    }
}
