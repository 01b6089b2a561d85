/*
 * Keeps the options screen toggles in step with the saved sound and water settings and saves each
 * change through SaveSingleton. OnEnable copies the stored values into the toggle pairs, and the
 * click handlers write 1 or 0 back and save it.
 */
using UnityEngine;

public class OptionsLogic : MonoBehaviour
{

    public UIToggle BtnOn;
    public UIToggle BtnOff;
    public UIToggle BtnWaterOn;
    public UIToggle BtnWaterOff;

    void OnEnable()
    {
        // Only 1 counts as on; any other stored value shows the off toggle. The water pair is
        // optional and is skipped if either toggle is missing.
        if (SaveSingleton.Instance.sfx == 1)
        {
            BtnOn.value = true;
            BtnOff.value = false;
        }
        else
        {
            BtnOn.value = false;
            BtnOff.value = true;
        }
		if (SaveSingleton.Instance.water == 1) {
			if (BtnWaterOn != null && BtnWaterOff != null) {
				BtnWaterOn.value = true;
				BtnWaterOff.value = false;
			}
		} else {
			if (BtnWaterOn != null && BtnWaterOff != null) {
				BtnWaterOn.value = false;
				BtnWaterOff.value = true;
			}
		}
			
    }

    public void ClickOn()
    {
        SndManager snd = GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>();
        
        // The flag is saved before the click sound plays and before the theme music is refreshed
        // for the index of the loaded scene.
        SaveSingleton.Instance.sfx = 1;
        SaveSingleton.Instance.save();
        snd.PlayClickBtnSfx();
        snd.RefreshThemeMusic(Application.loadedLevel);

    }

    public void ClickOff()
    {
        SndManager snd = GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>();
        SaveSingleton.Instance.sfx = 0;
        SaveSingleton.Instance.save();
        snd.PlayClickBtnSfx();
        snd.RefreshThemeMusic(Application.loadedLevel);
    }

	public void EffectOn()
	{
		GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>().PlayClickBtnSfx();
		SaveSingleton.Instance.water = 1;
		SaveSingleton.Instance.save();
	}
	
	public void EffectOff()
	{
		GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>().PlayClickBtnSfx();
		SaveSingleton.Instance.water = 0;
		SaveSingleton.Instance.save();
	}
    public void RestoreInApp()
    {

        MonoBehaviourSingleton<IAPurchase>.Instance.RestorePurchases();
    }


}
