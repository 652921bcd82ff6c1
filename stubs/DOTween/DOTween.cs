// Stand-in for DG.Tweening (DOTween): DOTween, the tween manager, and its hidden kept object that moves the tweens every frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> sTweens = new List<Tween>();
        static DOTweenComponent sComponent;

        class DOTweenComponent : MonoBehaviour
        {
            void Update()
            {
                DOTween.Update(Time.deltaTime);
            }
        }

        /// <summary>
        /// This stub ignores all three settings, while DOTween applies them.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
        }

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return Tweener.ForVector3(null, getter, setter, endValue, duration);
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Add(Tween aTween)
        {
            if (sComponent == null)
            {
                sTweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                sComponent = go.AddComponent<DOTweenComponent>();
            }
            sTweens.Add(aTween);
        }

        internal static void Remove(Tween aTween)
        {
            sTweens.Remove(aTween);
        }

        // A tween whose target was destroyed is dropped without its OnComplete; an error inside a tween kills it
        // and is logged, as DOTween's safe mode does.
        static void Update(float aDeltaTime)
        {
            foreach (Tween tween in sTweens.ToArray())
            {
                if (!tween.mIsActive || tween.TargetDestroyed())
                {
                    sTweens.Remove(tween);
                    continue;
                }
                try
                {
                    tween.Update(aDeltaTime);
                }
                catch (Exception e)
                {
                    tween.mIsActive = false;
                    Debug.LogException(e);
                }
            }
        }
    }
}
