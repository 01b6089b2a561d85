/*
 * Holds the three objective entries and lets other code mark them complete by number 1–3. The
 * number keys 1, 2 and 3 each flip one objective. The tab is shown or hidden by activating or
 * deactivating all of its children.
 */
using UnityEngine;

public class HUD_ObjectivesTab : MonoBehaviour, IHUD_Tab
{
	public HUD_Objective[] objectives;

	private UIWidget _widget;

	private void Awake()
	{
		// Fills the array from children by their number, so each child must have a distinct number
		// from 1 to 3 at this point. A duplicate overwrites an earlier child, and a missing number
		// leaves a null slot.
		if (objectives == null || objectives.Length <= 0)
		{
			objectives = new HUD_Objective[3];
			foreach (HUD_Objective objective in GetComponentsInChildren<HUD_Objective>())
			{
				objectives[objective.number - 1] = objective;
			}
		}
	}

	public void SetObjective(int number, bool complete)
	{
		// Clamping keeps the index in range: 0 or less maps to objective 1, and 4 or more to
		// objective 3.
		number = Mathf.Clamp(number, 1, 3);
		objectives[number - 1].isComplete = complete;
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Alpha1))
		{
			SetObjective(1, !objectives[0].isComplete);
		}
		if (Input.GetKeyUp(KeyCode.Alpha2))
		{
			SetObjective(2, !objectives[1].isComplete);
		}
		if (Input.GetKeyUp(KeyCode.Alpha3))
		{
			SetObjective(3, !objectives[2].isComplete);
		}
	}

	public void ShowTab()
	{
		// Deactivates children rather than fading alpha, so objective scripts on hidden children
		// do not update.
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

	public UIWidget widget
	{
		get
		{
			if (!_widget)
			{
				_widget = GetComponent<UIWidget>();
			}
			return _widget;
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
