// Stand-in for DG.Tweening (DOTween): DOTweenComponent, the hidden kept object that moves the tweens every frame.
using UnityEngine;

namespace DG.Tweening.Core
{
    internal class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
