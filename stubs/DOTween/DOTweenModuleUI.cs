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
            return Tweener.ForFloat(target, () => target.color.a, a =>
            {
                Color color = target.color;
                color.a = a;
                target.color = color;
            }, endValue, duration);
        }

        // Types endValue in over the old text, which the new letters replace.
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true)
        {
            return new Tweener(target, duration, aTweener =>
            {
                string start = target.text ?? string.Empty;
                return k =>
                {
                    if (k >= 1)
                    {
                        target.text = endValue;
                        return;
                    }
                    int count = Math.Max(0, (int)Math.Round(endValue.Length * k));
                    target.text = endValue.Substring(0, count) + (start.Length > count ? start.Substring(count) : string.Empty);
                };
            });
        }
    }
}
