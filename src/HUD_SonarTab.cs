/*
 * Hides and restores the sonar map based on the sonar ship part's damage. Update moves between
 * REPAIRED and DAMAGED only on a change, and isOpen remembers whether the tab is showing, so a
 * repair brings the map back only if the tab is open.
 */
using UnityEngine;

public class HUD_SonarTab : MonoBehaviour, IHUD_Tab
{
	public enum SonarTabStates
	{
		REPAIRED,
		DAMAGED
	}

	public GameObject sonarMap;

	private HUD_EngineRoom.ShipPart sonarPart;

	/// <summary>
	/// Starts at REPAIRED, the enum's default value.
	/// </summary>
	public SonarTabStates curSonarTabState;

	private bool isOpen;

	private void Start()
	{
		// Start must have run before Update, because Update reads sonarPart without a null check.
		if (sonarPart == null)
		{
			sonarPart = HUD_EngineRoom.Instance.sonarPart;
		}
		if (sonarMap == null)
		{
			sonarMap = HUD_Items.Instance.sonarMapConrainer;
		}
	}

	private void Update()
	{
		if (sonarPart.isDamaged && curSonarTabState != SonarTabStates.DAMAGED)
		{
			curSonarTabState = SonarTabStates.DAMAGED;
			NGUITools.SetActive(sonarMap, false);
			Debug.Log("SonarTabStates.DAMAGED;");
		}
		else if (!sonarPart.isDamaged && curSonarTabState != SonarTabStates.REPAIRED)
		{
			Repair();
		}
	}

	private void Repair()
	{
		curSonarTabState = SonarTabStates.REPAIRED;
		if (isOpen)
		{
			NGUITools.SetActive(sonarMap, true);
		}
	}

	public void ShowTab()
	{
		isOpen = true;
		// Opening the tab while the sonar is damaged keeps the map hidden until Repair runs.
		if (curSonarTabState == SonarTabStates.REPAIRED)
		{
			NGUITools.SetActive(sonarMap, true);
		}
	}

	public void HideTab()
	{
		isOpen = false;
		NGUITools.SetActive(sonarMap, false);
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
