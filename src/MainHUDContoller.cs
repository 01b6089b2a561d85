using UnityEngine;

public class MainHUDContoller : MonoBehaviour
{
	public static MainHUDContoller Instance;

	// Played forward they move the HUD parts off screen, played in reverse they bring them back.
	public UITweener[] hudTweens;

	private void Awake()
	{
		Instance = this;
	}

	public void TweenUPDownAllHUD(bool hide, float seconds)
	{
		foreach (UITweener tween in hudTweens)
		{
			tween.duration = seconds;
			if (hide)
			{
				tween.PlayForward();
			}
			else
			{
				tween.PlayReverse();
			}
		}
	}

	private void SetHUDActive(bool state)
	{
		foreach (UITweener tween in hudTweens)
		{
			NGUITools.SetActive(tween.gameObject, state);
		}
	}

	public static void CloseAllHUD()
	{
		Instance.SetHUDActive(false);
	}

	public static void OpenAllHUD()
	{
		Instance.SetHUDActive(true);
	}
}
