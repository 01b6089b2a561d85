using UnityEngine;

public class HUD_TorpedoTab : MonoBehaviour, IHUD_Tab
{
	public UISprite spriteActive;

	public bool isTorpedoReady = true;

	private bool isFired;

	private HUD_EngineRoom.ShipPart torpedoPart;

	private void Start()
	{
		torpedoPart = HUD_EngineRoom.Instance.torpedoPart;
		isTorpedoReady = !torpedoPart.isDamaged;
		SetLook(isTorpedoReady);
	}

	private void Update()
	{
		// The fired torpedo counts until it is gone, and a damaged torpedo part keeps the tab unready.
		if (isFired && Player.Instance.playerShooting.GetCurTorpedo() == null)
		{
			isFired = false;
		}
		bool ready = !isFired && !torpedoPart.isDamaged;
		if (ready != isTorpedoReady)
		{
			isTorpedoReady = ready;
			SetLook(ready);
		}
	}

	public void SetFired()
	{
		isFired = true;
		isTorpedoReady = false;
		SetLook(false);
	}

	public void ResetTab()
	{
		SetLook(true);
	}

	private void SetLook(bool ready)
	{
		spriteActive.spriteName = ready ? "button_on_fire" : "button_off_unPressed";
		// As with the flares button, a ready fire toggle reads true, so the next click turns it off and fires.
		if (ready)
		{
			HUD_Items.Instance.fireToggle.value = true;
		}
	}

	public void ShowTab()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			NGUITools.SetActive(transform.GetChild(i).gameObject, true);
		}
	}

	public void HideTab()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			NGUITools.SetActive(transform.GetChild(i).gameObject, false);
		}
	}

	public void ToggleTab()
	{
		if (UIToggle.current.value)
		{
			ShowTab();
		}
		else
		{
			HideTab();
		}
		GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>().PlayClickBtnSfx();
	}

	GameObject IHUD_Tab.gameObject
	{
		get
		{
			return base.gameObject;
		}
	}
}
