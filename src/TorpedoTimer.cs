using System.Collections;
using UnityEngine;

public class TorpedoTimer : MonoBehaviour
{
	public TweenPosition tween_timerPos;

	public UILabel label_timer;

	private string stringFormat = "{0:00}";

	private void Awake()
	{
		if (tween_timerPos == null)
		{
			tween_timerPos = GetComponent<TweenPosition>();
		}
		if (label_timer == null)
		{
			label_timer = GetComponentInChildren<UILabel>();
		}
	}

	public void StartCounting(float lifeTime, float step, GameObject torpedo)
	{
		StopAllCoroutines();
		StartCoroutine(DoCounting(lifeTime, step, torpedo));
	}

	private IEnumerator DoCounting(float lifeTime, float step, GameObject torpedo)
	{
		tween_timerPos.PlayForward();
		float timeLeft = lifeTime;
		float nextRefresh = 0f;
		while (timeLeft > 0f && torpedo != null)
		{
			// The label is refreshed once every step seconds, the torpedo is checked every frame.
			if (nextRefresh <= 0f)
			{
				label_timer.text = string.Format(stringFormat, timeLeft);
				nextRefresh += step;
			}
			yield return null;
			timeLeft -= Time.deltaTime;
			nextRefresh -= Time.deltaTime;
		}
		label_timer.text = string.Format(stringFormat, 0f);
		tween_timerPos.PlayReverse();
		// Online the round timer and team scores were hidden for the shot: they come back with it.
		if (PhotonNetwork.connected)
		{
			GameObject.FindGameObjectWithTag(GameTags.MultiPlayerLogic).GetComponent<MultiplayerLogic>().LunchTorpedo(null, false);
		}
	}
}
