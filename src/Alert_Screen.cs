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

	/// <summary>
	/// Re-enables the listed components, then plays the alpha tween forward.
	/// </summary>
	public void StartTween()
	{
		HideElements(hide: false);
		tween_alpha.PlayForward();
		UnityEngine.Debug.Log("START ALERT");
	}

	public void StopTween()
	{
		HideElements(hide: true);
		// Disabling the tween freezes alpha wherever it had reached.
		tween_alpha.enabled = false;
		UnityEngine.Debug.Log("STOP ALERT");
	}

	private void HideElements(bool hide)
	{
		foreach (MonoBehaviour comp in elementsComps)
		{
			comp.enabled = !hide;
		}
	}
}
