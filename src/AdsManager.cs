/*
 * Keeps its object alive across scene loads and shows ads by their type name, calling onFinished
 * right after; with noAds set, ShowAd does nothing, not even the callback.
 */
using UnityEngine;

public class AdsManager : MonoBehaviourSingleton<AdsManager>, IAdvertisementSystem
{
	private bool noAds;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void ShowAd(IAdvertisementSystem.AdType adType, System.Action onFinished)
	{
		if (noAds)
			return;
		AdService.Show(adType.ToString());
		if (onFinished != null)
			onFinished();
	}

	public void SetNoAds(bool value)
	{
		noAds = value;
	}

	public bool GetNoAds()
	{
		return noAds;
	}
}
