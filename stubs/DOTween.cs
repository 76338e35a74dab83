/*
 * Stand-in for DOTween (DG.Tweening), not the package: Image.DOColor and SetEase with the two eases
 * the game uses. The colour moves to its end value over the duration, frame by frame on EngineClock.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { OutExpo, InExpo }

    public class Tweener
    {
        internal Ease ease;

        internal float Eased(float t) =>
            t >= 1 ? 1 : ease == Ease.OutExpo ? 1 - System.MathF.Pow(2, -10 * t) : System.MathF.Pow(2, 10 * t - 10);
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            var tween = new Tweener();
            Color from = target.color;
            float elapsed = 0;
            EngineClock.Add(() =>
            {
                elapsed += Time.deltaTime;
                target.color = Color.Lerp(from, endValue, duration > 0 ? tween.Eased(elapsed / duration) : 1);
                return elapsed < duration;
            });
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tweener
        {
            tween.ease = ease;
            return tween;
        }
    }
}
