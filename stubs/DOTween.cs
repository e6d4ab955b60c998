// Stand-in for DOTween (DG.Tweening): DOScale, DOShakePosition and DOComplete on a transform,
// really changing it over the frames, driven by a component of its own as DOTween is.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            DOTweenComponent.Add(target, duration, t => target.localScale = start + (endValue - start) * t);
        }

        public static void DOShakePosition(this Transform target, float duration, float strength)
        {
            Vector3 origin = target.position;
            Random random = new Random();
            DOTweenComponent.Add(target, duration, t => target.position = t >= 1 ? origin
                : origin + new Vector3((float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1, 0) * (strength * (1 - t)));
        }

        public static void DOComplete(this Transform target)
        {
            DOTweenComponent.Complete(target);
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        private class Tween
        {
            public Transform target;
            public float duration, elapsed;
            public Action<float> apply;
        }

        private static DOTweenComponent instance;
        private readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Transform target, float duration, Action<float> apply)
        {
            if (instance == null)
            {
                GameObject holder = new GameObject("[DOTween]");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<DOTweenComponent>();
            }
            instance.tweens.Add(new Tween { target = target, duration = duration, apply = apply });
        }

        internal static void Complete(Transform target)
        {
            if (instance == null) return;
            foreach (Tween tween in instance.tweens.FindAll(t => t.target == target)) tween.apply(1f);
            instance.tweens.RemoveAll(t => t.target == target);
        }

        private void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                tween.elapsed += Time.deltaTime;
                float t = Math.Min(1f, tween.elapsed / tween.duration);
                if (tween.target != null) tween.apply(t);
                if (t >= 1f || tween.target == null) tweens.Remove(tween);
            }
        }
    }
}
