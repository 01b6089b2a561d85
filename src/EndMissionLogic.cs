/*
 * Drives the end-of-mission summary screen. Awake finds any widget not assigned in the inspector
 * by its child path, then subscribes Open to the static GameOver and Objective3Complete events;
 * Start hides the screen through Close. Open shows the screen and freezes time offline, but it
 * fills the stats only on its first call while the game state is GAME_STARTED. It reads those
 * stats from ObjectivesManager, Player and Game_Resources. RestartMission and Continue set the
 * time scale back to 1 before loading a scene, and OnDestroy removes both subscriptions.
 */
using UnityEngine;

public class EndMissionLogic : MonoBehaviour {
	
	public string EndGameCause = string.Empty;
	public UISprite missionAccomp;
	public UISprite medal;
	public UISprite badge;
	public UILabel label_missionTime;
	public UILabel label_depth;
	public UILabel label_accuracy;
	public UILabel label_killed;
	public UILabel label_failed;

	private GameObject killedLabel;
	private GameObject accuracyLabel;

	/// <summary>
	/// Only the first Awake assigns this, so a later instance never replaces an earlier one.
	/// </summary>
	public static EndMissionLogic Instance;

	
	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}

		if (missionAccomp == null)
		{
			missionAccomp = transform.FindChild("Sprite-mission_accomplished").GetComponent<UISprite>();
		}
		if (medal == null)
		{
			medal = transform.FindChild("Sprite-Medal").GetComponent<UISprite>();
		}
		if (badge == null)
		{
			badge = transform.FindChild("Sprite-badge").GetComponent<UISprite>();
		}
		if (label_missionTime == null)
		{
			label_missionTime = transform.FindChild("Stats").FindChild("Label-time-val").GetComponent<UILabel>();
		}
		if(label_depth == null)
		{
			label_depth = transform.FindChild("Stats").FindChild("Label-depth-val").GetComponent<UILabel>();
		}
		if (label_accuracy == null)
		{
			label_accuracy = transform.FindChild("Stats").FindChild("Label-accuracy-val").GetComponent<UILabel>();
		}
		if (label_killed == null)
		{
			label_killed = transform.FindChild("Stats").FindChild("Label-killed-val").GetComponent<UILabel>();
		}
		if (label_failed == null)
		{
			label_failed = transform.FindChild("Stats").FindChild("Label-fail").GetComponent<UILabel>();
		}

		killedLabel = transform.FindChild("Stats").FindChild("Label-killed").gameObject;
		accuracyLabel = transform.FindChild("Stats").FindChild("Label-accuracy").gameObject;

		// These are static events, so they outlive this object; OnDestroy must remove both
		// handlers or a destroyed screen would still be called.
		GameEvents.GameOver += Open;
		GameEvents.Objective3Complete += Open;
	}

	void Start()
	{
		Close();
	}

	/// <summary>
	/// Removes only the objective trigger, so after this call only GameOver opens the summary.
	/// </summary>
	public void DeactiveSummaryTrigger()
	{
		GameEvents.Objective3Complete -= Open;
	}

	/// <summary>
	/// Minutes are not capped at 59: 3725 s gives 62:05 MIN.
	/// </summary>
	string GetStringMinutes(float timeInSec)
	{
		// e.g. 125.4 s gives 02:05 MIN; 59.6 s rounds to 01:00.
		int total = Mathf.RoundToInt(timeInSec);
		int minutes = total / 60;
		int seconds = total - minutes * 60;

		string s_minutes = minutes < 10 ? "0" + minutes : minutes.ToString();
		string s_seconds = seconds < 10 ? "0" + seconds : seconds.ToString();
		return s_minutes + ":" + s_seconds + " MIN";
	}

	public void RestartMission()
	{
		// Open sets the time scale to 0 offline, and the time scale is global, so without this
		// reset the reloaded scene would start frozen.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void Continue()
	{
		Time.timeScale = 1;
		Game.SetState(GameStates.MAIN_MENU_MISSIONS);
		LevelsLoader.LoadLevel(Levels.Menu_Main);
	}

	void Open()
	{
		MonoBehaviourSingleton<AdsManager>.Instance.ShowAd(IAdvertisementSystem.AdType.NotRewarded, null);
		gameObject.transform.parent.FindChild("PauseScreen").gameObject.SetActive(false);

		// In a Photon session time keeps running, because other players share the match.
		if (PhotonNetwork.connected == false)
		{
			Time.timeScale = 0;
		}

		NGUITools.SetActiveChildren(gameObject, true);

		// The ad, the pause screen change and the reveal above run on every call, but this guard
		// fills the stats once, because the next line moves the state away from GAME_STARTED.
		if(Game.currentState != GameStates.GAME_STARTED)
			return;

		Game.SetState(GameStates.GAME_OVER);
		if (ObjectivesManager.Instance == null)
		{
			return;
		}

		if (Player.Instance == null)
			return;

		bool accomp = ObjectivesManager.Instance.isMissionComplete;

		missionAccomp.spriteName = SpriteNames.mission_accomp_fail[accomp ? 0 : 1];
		medal.enabled = (accomp);
		int objAccomp = ObjectivesManager.Instance.numObjectivesComplete;
		// Clamped to at least 1 so that the medal index below never uses objAccomp - 1 = -1.
		objAccomp = Mathf.Max(1, objAccomp);

		if (accomp)
			medal.spriteName = SpriteNames.medals[(int)Game_Resources.Instance.sidePicked * (SpriteNames.medals.Length / 2) + (objAccomp - 1)];
		else
			medal.spriteName = SpriteNames.medals[(int)Game_Resources.Instance.sidePicked * (SpriteNames.medals.Length / 2)];

		badge.spriteName = SpriteNames.badges[(int)Game_Resources.Instance.sidePicked];

		label_missionTime.text = GetStringMinutes(Time.timeSinceLevelLoad);
		// maxDepth is negated and scaled by 32, so a maxDepth of -3.5 shows 112.0.
		label_depth.text = string.Format("{0:0.0}", -Player.Instance.playerStats.maxDepth * 32f);
		label_killed.text = ObjectivesManager.Instance.enemiesKilled.ToString();
		// The format keeps at least two integer digits, so 7.5 shows as 07.5.
		label_accuracy.text = string.Format("{0:00.0}", Player.Instance.playerShooting.hitPercentage) + " PERCENTAGE";
		label_failed.gameObject.SetActive(false);

		// On failure, the killed and accuracy rows are hidden and the fail label shows
		// EndGameCause in their place.
		if (!accomp || MissionFailLogic.Instance.FailMission)
		{
			killedLabel.gameObject.SetActive(false);
			label_killed.gameObject.SetActive(false);
			accuracyLabel.gameObject.SetActive(false);
			label_accuracy.gameObject.SetActive(false);
			label_failed.gameObject.SetActive(true);
			label_failed.text = EndGameCause;
		}
	}

	void Close()
	{
		Time.timeScale = 1;
		NGUITools.SetActiveChildren(gameObject, false);
	}

	void OnDestroy()
	{
		GameEvents.GameOver -= Open;
		GameEvents.Objective3Complete -= Open;
	}
}
