/*
 * Animates the current-score Text. Each score-change event restarts a count-up from BeforeScore to
 * Grid.Instance.CurScore and pulses the scale, while level-up events only pulse. The time field
 * drives both the lerp step and the wait between steps.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CurrentScore : MonoBehaviour
{
	public Text curScoreText;
	public static CurrentScore Instance;
	public int BeforeScore;
	/// <summary>
	/// At 0.02 this gives about 50 steps, so a count-up lasts roughly one second.
	/// </summary>
	private float time = 0.02f;

	private void Awake()
	{
		Instance = this;
	}
	void Start ()
	{
		curScoreText = GetComponent<UnityEngine.UI.Text>();
		RENLAVO.DDEvent.AddListener(this, GameEventType.CurrentScore_当前分数变更消息, obj =>
		{
			StopAllCoroutines();
			StartCoroutine(NewScoreAnimation(Grid.Instance.CurScore));
			transform.DOScale(1.2f,1).SetLoops(2, LoopType.Yoyo).OnComplete(() => 
			{
				// The scale is forced back to exactly one once the two-loop pulse completes.
				transform.localScale = Vector3.one;
			});
		});
		RENLAVO.DDEvent.AddListener(this, GameEventType.LevelUp_Piece_下落事件, obj =>
		{
			transform.DOScale(1.2f, 1).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
			{
				transform.localScale = Vector3.one;
			});
		});
	}
	
	IEnumerator NewScoreAnimation(float number)
	{
		float count = BeforeScore;
		for (float weight = 0; weight < 1; )
		{
			weight += time;
			curScoreText.text = ((int)Mathf.Lerp(count, number, weight)).ToString();
			yield return new WaitForSeconds(time);
		}
	}
}
