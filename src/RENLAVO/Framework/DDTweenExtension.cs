/*
 * Wraps a single Tweener in a new DOTween Sequence so that sequence calls can be chained onto it.
 */
using DG.Tweening;

namespace RENLAVO {
public static class __DDDOTweenExtension
{
	public static Sequence AsSequence(this Tweener aTweener)
	{
		return DOTween.Sequence().Append(aTweener);
	}
}

} // DD
