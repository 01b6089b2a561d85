using UnityEngine;

public class StartMenuLogic : MonoBehaviour
{
    public GameObject NoAdsButton;
    public ExitLogic ExitWindow;

    public void TwitterLunch()
    {

        Application.OpenURL("https://twitter.com/samplestudio");
    }

    public void FacebookLunch()
    {

        Application.OpenURL("https://www.facebook.com/samplestudiogames?ref=hl");
    }

	public void TrophyObiad()
	{
		
		SA_Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
	}
    public void RemoveAdsObiad()
    {
        // Buys the product at index 0 of the purchase list.
        MonoBehaviourSingleton<IAPurchase>.Instance.BuyProduct(0);
    }

    public void ShowExitWindow()
    {

        ExitWindow.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each enable hides the exit window and subscribes the hardware button to open it, and each
    /// disable unsubscribes it. The no-ads button is hidden once ad removal is owned.
    /// </summary>
    void OnEnable()
    {
        // hardware key subscribe
        HardwareButtonService.AddListener(ShowExitWindow);

        ExitWindow.gameObject.SetActive(false);

        if (this.NoAdsButton != null)
        {
            this.NoAdsButton.SetActive(!MonoBehaviourSingleton<AdsManager>.Instance.GetNoAds());
        }
    }

    void OnDisable()
    {
        DisableHardwareButton();
    }

    /// <summary>
    /// Lets other windows pause and resume the hardware-button exit prompt.
    /// </summary>
    public void DisableHardwareButton()
    {

        HardwareButtonService.RemoveListener(ShowExitWindow);
    }

    public void EnableHardwareButton()
    {

        HardwareButtonService.AddListener(ShowExitWindow);
    }
}
