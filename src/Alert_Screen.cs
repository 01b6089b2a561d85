/*
 * Shows an alert overlay by fading it in with a TweenAlpha and switching on its listed components,
 * and hides it by switching those components off and stopping the tween.
 */
using UnityEngine;

public class Alert_Screen : MonoBehaviour
{
	public TweenAlpha tween_alpha;

	public MonoBehaviour[] elementsComps;

	private void Awake()
	{
		if (tween_alpha == null)
		{
			tween_alpha = GetComponent<TweenAlpha>();
		}
	}

	public void StartTween()
	{
		HideElements(false);
		tween_alpha.PlayForward();
		Debug.Log("START ALERT");
	}

	public void StopTween()
	{
		// Disabling the tween stops it where it is rather than playing it back, so the fade is not
		// reversed.
		HideElements(true);
		tween_alpha.enabled = false;
		Debug.Log("STOP ALERT");
	}

	private void HideElements(bool hide)
	{
		foreach (MonoBehaviour comp in elementsComps)
		{
			comp.enabled = !hide;
		}
	}
}
