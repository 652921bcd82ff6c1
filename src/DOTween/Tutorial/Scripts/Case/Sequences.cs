/*
 * Moves target's Y position to 100 over 10 seconds, restarting from the start forever.
 */
using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(target.DOMoveY(100, 10));

        mySequence.SetLoops(-1, LoopType.Restart);
    }
}
