// Stand-in for DOTween (not DOTween): DOMove, DORotate and DOLocalRotate move or turn a Transform
// evenly over the given game time on GameLoop's clock and end exactly on the target.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOMove(this Transform target, Vector3 endValue, float duration)
        {
            GameLoop.Start(target.gameObject, Steps(() => target.position, value => target.position = value, endValue, duration));
        }

        public static void DORotate(this Transform target, Vector3 endValue, float duration)
        {
            GameLoop.Start(target.gameObject, Steps(() => target.rotation.eulerAngles, value => target.rotation = Quaternion.Euler(value), endValue, duration));
        }

        /// <summary>
        /// The stand-in's Transform keeps no hierarchy, so localRotation is rotation.
        /// </summary>
        public static void DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            DORotate(target, endValue, duration);
        }

        private static IEnumerator Steps(Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            Vector3 from = get();
            float start = Time.time;
            while (Time.time < start + duration)
            {
                set(from + (to - from) * ((Time.time - start) / duration));
                yield return null;
            }
            set(to);
        }
    }
}
