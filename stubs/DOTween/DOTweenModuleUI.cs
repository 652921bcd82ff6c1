// Stand-in for DG.Tweening (DOTween): DOTweenModuleUI, the UI shortcuts.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Tweener.ForPart(target, () => target.color, c => target.color = c, c => c.a, (c, a) => new Color(c.r, c.g, c.b, a), endValue, duration);
        }

        // Types endValue in over the old text, which the new letters replace.
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true)
        {
            return new Tweener(target, duration, aTweener =>
            {
                string start = target.text;
                return k =>
                {
                    int count = (int)Math.Round(endValue.Length * k);
                    target.text = k >= 1 ? endValue : endValue.Substring(0, count) + (start.Length > count ? start.Substring(count) : string.Empty);
                };
            });
        }
    }
}
