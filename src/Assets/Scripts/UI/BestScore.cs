/*
 * Shows the stored best score in a UI Text and animates it when the current score passes it. Start
 * reads the stored value and then subscribes to events. A score-change event that beats the record
 * restarts the count-up, pulses the scale and saves the new best. A level-up event only pulses.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class BestScore : MonoBehaviour
{
	public static BestScore Instance;
	private UnityEngine.UI.Text bestScoreText;
	public int BeforeScore;

	private void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start ()
    {
		bestScoreText = GetComponent<UnityEngine.UI.Text>();
		bestScoreText.text = GamePref.sInstance.BestScore.ToString();
		RENLAVO.DDEvent.AddListener(this, GameEventType.CurrentScore_当前分数变更消息, obj =>
		 {
			 if (Grid.Instance.CurScore > GamePref.sInstance.BestScore)
			 {
				 // This stops an older count-up so two coroutines never write the text at the same
				 // time.
				 StopAllCoroutines();
				 StartCoroutine(NewScoreAnimation(Grid.Instance.CurScore));
				 transform.DOScale(1.2f, 0.5f).SetLoops(2, DG.Tweening.LoopType.Yoyo);
				 GamePref.sInstance.BestScore = Grid.Instance.CurScore;
			 }
		 });
		RENLAVO.DDEvent.AddListener(this, GameEventType.LevelUp_Piece_下落事件, obj =>
		{
			transform.DOScale(1.2f, 0.5f).SetLoops(2, DG.Tweening.LoopType.Yoyo);
		});

	}
	IEnumerator NewScoreAnimation(float number)
	{
		float count = BeforeScore;
		// The count starts from BeforeScore, not from the shown text. With weight stepping 0.02
		// every 0.02 s, going from 100 to 200 shows 102 on the first step.
		for(float weight = 0; weight < 1; )
		{
			weight += 0.02f;
			bestScoreText.text = ((int)Mathf.Lerp(count, number, weight)).ToString();
			yield return new WaitForSeconds(0.02f);
		}
	}
}
