/// <summary>
/// Contract for showing a rewarded or unrewarded ad, with a completion callback.
/// </summary>
public interface IAdvertisementSystem
{
	enum AdType
	{
		Rewarded,
		NotRewarded
	}

	void ShowAd(AdType adType, System.Action onFinished);
}
