// Stand-in for DOTween's UI module: fades and colour tweens of a UI Graphic (Image, Text, RawImage).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        /// <summary>
        /// Tweens only the alpha; the colour's other channels are left as they are meanwhile.
        /// </summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return TweenValues.To(target, () => target.color.a, v =>
            {
                Color c = target.color;
                c.a = v;
                target.color = c;
            }, endValue, duration);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return TweenValues.To(target, () => target.color, v => target.color = v, endValue, duration);
        }
    }
}
