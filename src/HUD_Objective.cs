/*
 * Shows one mission objective: its title and description come from ObjectivesInfo, and a star plus
 * "in progress" or "complete" labels follow its state. Setting isComplete updates the display and
 * records a newly completed objective in the current mission, saving it to file.
 */
using UnityEngine;

public class HUD_Objective : MonoBehaviour
{
	public int number = 1;

	public GameObject star_on;

	public GameObject missionInProgress;

	public GameObject missionComplete;

	private Game_Resources gameResources;

	private bool _isCompleted;

	public bool isComplete
	{
		get
		{
			return _isCompleted;
		}
		set
		{
			if (gameResources == null)
			{
				gameResources = Game_Resources.Instance;
			}
			// Objective 2 uses index 1. Only a change from not done to done is written and saved;
			// clearing completion changes the display but never the stored record.
			if (!gameResources.currentMission.objectives[(number - 1) % 3] && value)
			{
				gameResources.currentMission.objectives[(number - 1) % 3] = value;
				gameResources.SaveFromArrayToFile();
			}
			_isCompleted = value;
			CheckComplete();
		}
	}

	private void Awake()
	{
		if (star_on == null)
		{
			// Each missing reference is found by its child path, so the prefab hierarchy must keep
			// these names.
			star_on = transform.FindChild("Sprite-symbol").FindChild("Sprite-star_on").gameObject;
		}
		if (missionInProgress == null)
		{
			missionInProgress = transform.FindChild("INFO").FindChild("Label-inProgress").gameObject;
		}
		if (missionComplete == null)
		{
			missionComplete = transform.FindChild("INFO").FindChild("Label-Complete").gameObject;
		}
	}

	private void Start()
	{
		// Numbers outside 1–3 are clamped here, so 5 shows objective 3; the clamp happens after
		// Awake has already run.
		number = Mathf.Clamp(number, 1, 3);
		ObjectivesInfo objectivesInfo = UnityEngine.Object.FindObjectOfType(typeof(ObjectivesInfo)) as ObjectivesInfo;
		string title = string.Empty;
		string description = string.Empty;
		// Title and description stay empty only if number were outside 1–3, which the clamp
		// prevents.
		if (number == 1)
		{
			title = objectivesInfo.Mision1Title;
			description = objectivesInfo.Mision1Desc;
		}
		else if (number == 2)
		{
			title = objectivesInfo.Mision2Title;
			description = objectivesInfo.Mision2Desc;
		}
		else if (number == 3)
		{
			title = objectivesInfo.Mision3Title;
			description = objectivesInfo.Mision3Desc;
		}
		gameObject.transform.FindChild("INFO").FindChild("Label-title").GetComponent<UILabel>()
			.text = title;
		gameObject.transform.FindChild("INFO").FindChild("Label-opis").GetComponent<UILabel>()
			.text = description;
		// Refreshes the display from the local flag, which starts false, not from the saved
		// mission record.
		CheckComplete();
	}

	private void CheckComplete()
	{
		if (_isCompleted)
		{
			star_on.SetActive(true);
			missionInProgress.SetActive(false);
			missionComplete.SetActive(true);
		}
		else
		{
			star_on.SetActive(false);
			missionInProgress.SetActive(true);
			missionComplete.SetActive(false);
		}
	}
}
