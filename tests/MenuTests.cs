// The main menu, mission selection, saved progress, options, language, ads and achievements.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts from Harness.NewGame, which gives a fresh save folder and reset statics, and
/// then drives the menu through Harness.Click. A click fails the test when the named object is not
/// active, so each click also checks that the expected screen is showing.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// One frame after the press lets the menu handle Escape before the next assertion looks at
	/// which windows are active.
	/// </summary>
	static void Escape() { Host.Press(KeyCode.Escape); Host.Frame(); }
	/// <summary>
	/// The debug keys get two frames after the press; DebugKeysClearProgressOnlyInDebug checks the
	/// progress only after both have run.
	/// </summary>
	static void Key(KeyCode k) { Host.Press(k); Host.Frame(); Host.Frame(); }
	/// <summary>
	/// Looks up managers by tag instead of by name, as with the sound manager, which is fetched
	/// again after a Restart.
	/// </summary>
	static T Tagged<T>(string tag) where T : Component { return GameObject.FindGameObjectWithTag(tag).GetComponent<T>(); }
	/// <summary>
	/// Stars are numbered from 1 while a mission's objectives array starts at 0, so Star(1)
	/// reflects objectives[0]: Collect(1) then gives a white star 1 and a half-transparent star 2.
	/// </summary>
	static ShowObjectiveMark Star(int n) { return Harness.Find<ShowObjectiveMark>("Star_" + n); }
	/// <summary>
	/// Plays a mission without the NewGame that StartMission does, so options, no-ads or progress
	/// set earlier in the test carry into the mission.
	/// </summary>
	static void Play(string icon) { Harness.Click("Btn_Missions"); Harness.Click(icon); Harness.Click("Btn_Play"); Host.Frame(); }

	[Fact]
	public void MainMenuShowsOneScreenAtATime()
	{
		Harness.NewGame();
		// The exit window is taken before any Escape because Harness.Active and Harness.Find only
		// see active objects; once the window is hidden, its activeSelf is the only way to check
		// it.
		ExitLogic exit = Harness.Find<StartMenuLogic>("StartMenu").ExitWindow;
		Escape();
		Assert.True(Harness.Active("ExitWindow"));
		Escape();
		Assert.False(Harness.Active("ExitWindow"));
		Harness.Click("Btn_Missions");
		Assert.True(Harness.Active("MissionsMenu") && !Harness.Active("StartMenu"));
		Harness.Click("Btn_Back");
		// The Multiplayer and Back round trip runs twice, so a listener it leaves behind would
		// pile up before the Escape from Credits is tried.
		for (int i = 0; i < 2; i++)
		{
			Harness.Click("Btn_Multiplayer");
			Assert.True(Harness.Active("NetworkWindow") && Harness.Active("UserName"));
			Harness.Click("Btn_Back_1_Photon");
			Assert.True(Harness.Active("StartMenu") && !Harness.Active("NetworkWindow"));
		}
		Harness.Click("Btn_Options");
		Assert.True(Harness.Active("OptionsMenu") && !Harness.Active("StartMenu"));
		Harness.Click("Btn_Credits");
		Escape(); // back to Options; a quit-window listener left by Multiplayer -> Back would open it too
		Assert.True(Harness.Active("OptionsMenu") && !exit.gameObject.activeSelf);
		Escape();
		Assert.True(Harness.Active("StartMenu") && !Harness.Active("OptionsMenu"));
		Harness.Click("Btn_Facebook");
		Harness.Click("Btn_Twitter");
		// The opened links are recorded in click order, so each button must open exactly its own
		// link once.
		Assert.Equal(new[] { "https://www.facebook.com/samplestudiogames?ref=hl", "https://twitter.com/samplestudio" }, Host.OpenedUrls);
		Harness.Click("Btn_Exit");
		Harness.Click("Btn_ExitYes");
		// The Exit button only opens the confirm window; the Yes button inside it is what sets the
		// host's quit flag.
		Assert.True(Host.QuitRequested);
		Harness.NoErrors();
	}

	// Escape on a sub-menu acts as its Back only: the quit window, subscribed again as the start
	// menu reappears in that same frame, must not open too.
	[Fact]
	public void EscapeOnSubMenuGoesBackWithoutQuitWindow()
	{
		Harness.NewGame();
		foreach (string screen in new[] { "Btn_Options", "Btn_Missions" })
		{
			Harness.Click(screen);
			Escape();
			Assert.True(Harness.Active("StartMenu"));
			Assert.False(Harness.Active("ExitWindow"));
		}
		// A last Escape on the start menu itself must still open the quit window, so the checks
		// above cannot pass just because Escape was ignored.
		Escape();
		Assert.True(Harness.Active("ExitWindow"));
	}

	// Continue on a mission's summary comes back to the missions menu; the persistent managers stay single.
	[Fact]
	public void ReturnFromMissionOpensMissionsMenu()
	{
		Harness.NewGame();
		// Kept to compare after the round trip: a different instance afterwards would mean the
		// persistent object was replaced on returning to the menu.
		Game_Resources res = Game_Resources.Instance;
		Play("USA_1");
		// Collecting objective 3 opens the mission summary, which holds Btn_Continue.
		ObjectivesManager.Instance.Collect(3);
		Harness.Click("Btn_Continue");
		Host.Frame();
		Assert.True(Harness.Active("MissionsMenu") && !Harness.Active("StartMenu"));
		Assert.Same(res, Game_Resources.Instance);
		Assert.Single(Object.FindObjectsOfType<Game_Resources>());
		Assert.Single(Object.FindObjectsOfType<PrefabsManager>());
		Assert.Single(Object.FindObjectsOfType<LocalizationManager>());
		// The missions menu reached through a mission must still let Escape go back to the start
		// menu without opening the quit window.
		Escape();
		Assert.True(Harness.Active("StartMenu") && !Harness.Active("ExitWindow"));
		Harness.NoErrors();
	}

	[Fact]
	public void MissionIconFillsPopupAndPlayLoadsItsLevel()
	{
		Harness.NewGame();
		Harness.Click("Btn_Missions");
		Harness.Click("ZSRR_3");
		MissionScreenElements popup = Harness.Find<MissionScreenElements>("MissionPopup");
		// ZSRR_3 maps to entry 2 of the ZSRR titles, descriptions and objectives, and shows that
		// side's szarfa; USA entries and ZSRR entry 0 stay hidden.
		Assert.True(popup.ZSRR.titles[2].activeSelf && popup.ZSRR.descriptions[2].activeSelf && popup.ZSRR.objectives[2].activeSelf && popup.ZSRR.szarfa.activeSelf);
		Assert.False(popup.USA.titles[2].activeSelf || popup.ZSRR.titles[0].activeSelf || popup.USA.szarfa.activeSelf);
		Transform holder = popup.transform.FindChild("ModelHolder");
		Assert.Equal("VICTOR(Clone)", holder.GetChild(0).name);
		Assert.Equal("VICTOR", Harness.Find<UILabel>("Label-name").text);
		// Expected texts come from float.ToString, so they use the same culture-dependent decimal
		// separator as a float formatted by default.
		Assert.Equal(3.25f.ToString(), Harness.Find<UILabel>("Label-max-speed-val").text);
		Assert.Equal(22f.ToString(), Harness.Find<UILabel>("Label-fire-val").text);
		UISprite medal = Harness.Find<ShowMedal>("Medal").medal;
		// A new game has no objectives done for this mission, so the medal sprite is already set
		// to the ZSRR brown one but stays disabled, and star 1 is half transparent.
		Assert.False(medal.enabled);
		Assert.Equal("medal_brown_zsrr", medal.spriteName);
		Assert.Equal(0.5f, Star(1).star.color.a);
		// One horizontal drag of 100 pixels turns the model holder about y; eulerAngles gives the
		// angle in the 0 to 360 range, compared to 2 decimals.
		UICamera.Notify(holder.gameObject, "OnDrag", new Vector2(100f, 0f));
		Assert.Equal(310f, holder.localRotation.eulerAngles.y, 2);
		Harness.Click("Btn_Play");
		// Play loads the scene built from the chosen side and number: ZSRR_3 gives ZSRR_Scene_3.
		Assert.Equal("ZSRR_Scene_3", Application.loadedLevelName);
	}

	[Fact]
	public void MedalAndStarsFollowObjectives()
	{
		Harness.NewGame();
		// Missions is indexed [side, mission] with USA as side 0, so [0,1] is USA_2 and [0,2] is
		// USA_3. Both are set before the missions menu opens, so the popup reads them.
		Game_Resources.Instance.Missions[0, 1].objectives = new[] { true, true, true };
		Game_Resources.Instance.Missions[0, 2].objectives[1] = true;
		Harness.Click("Btn_Missions");
		Harness.Click("USA_2");
		UISprite medal = Harness.Find<ShowMedal>("Medal").medal;
		Assert.True(medal.enabled);
		Assert.Equal("medal_gold_usa", medal.spriteName);
		Assert.Equal(Color.white, Star(3).star.color);
		Harness.Click("Btn_ClosePopup");
		Harness.Click("USA_3");
		// The medal reference found for USA_2 is reused for USA_3, where only the second objective
		// is done: the medal is hidden and only star 2 is white.
		Assert.False(medal.enabled);
		Assert.Equal(0.5f, Star(1).star.color.a);
		Assert.Equal(Color.white, Star(2).star.color);
	}

	// Closing the popup (click or Escape) leaves the missions menu open, forgets the level and
	// the next icon replaces the model instead of stacking it.
	[Fact]
	public void ClosingPopupForgetsMissionAndReplacesModel()
	{
		Harness.NewGame();
		Harness.Click("Btn_Missions");
		Harness.Click("USA_1");
		Assert.False(Harness.Active("Btn_Back"));
		Escape();
		Assert.False(Harness.Active("MissionPopup"));
		Assert.True(Harness.Active("MissionsMenu") && Harness.Active("Btn_Back"));
		Assert.Equal(Levels.Menu_Main, LevelsLoader.currentLevel);
		Harness.Click("USA_2");
		Transform holder = GameObject.Find("ModelHolder").transform;
		// A single child shows that the USA_1 model was not left beside the new SKIPJACK model.
		Assert.Equal(1, holder.childCount);
		Assert.Equal("SKIPJACK(Clone)", holder.GetChild(0).name);
		Harness.Click("Btn_ClosePopup");
		Assert.True(Harness.Active("MissionsMenu") && !Harness.Active("MissionPopup"));
		// With no mission chosen, calling play directly must keep the menu level loaded and the
		// missions menu open.
		LevelsLoader.currentLevel = Levels.UNDEFINED;
		MenuManager.Instance.OnClickPlayMission();
		Host.Frame();
		Assert.Equal("Menu_Main", Application.loadedLevelName);
		Assert.True(Harness.Active("MissionsMenu"));
	}

	[Fact]
	public void ProgressIsSavedAndReadOnNextStart()
	{
		Harness.NewGame();
		// The generated name must survive Restart, which clears the SaveSingleton instance but
		// keeps the save folder, so the name has to be read back from disk.
		string player = SaveSingleton.Instance.plyName;
		Assert.StartsWith("Player_", player);
		// Checked straight after NewGame, so the progress string already exists with 15
		// '#'-separated fields before any mission is played.
		Assert.Equal(15, PlayerPrefs.GetString("mission").Split('#').Length);
		Play("USA_3");
		// Restart follows right away, with no return to the menu, so objective 1 (objectives[0])
		// must already be saved by then.
		ObjectivesManager.Instance.Collect(1);
		Harness.Restart();
		Assert.Equal(player, SaveSingleton.Instance.plyName);
		Assert.Equal(new[] { true, false, false }, Game_Resources.Instance.Missions[0, 2].objectives);
		Harness.Click("Btn_Missions");
		Harness.Click("USA_3");
		Assert.Equal(Color.white, Star(1).star.color);
		Assert.Equal(0.5f, Star(2).star.color.a);
	}

	// The debug keys work only with Game_Resources.debug set: C clears progress and saves it.
	[Fact]
	public void DebugKeysClearProgressOnlyInDebug()
	{
		Harness.NewGame();
		Game_Resources res = Game_Resources.Instance;
		res.Missions[1, 0].objectives[2] = true;
		// Saving first makes the later Restart meaningful: without it, the reread would show false
		// whether or not the debug clearing was saved.
		res.SaveFromArrayToFile();
		Key(KeyCode.C);
		Assert.True(res.Missions[1, 0].objectives[2]);
		res.debug = true;
		Key(KeyCode.C);
		Assert.False(res.Missions[1, 0].objectives[2]);
		Harness.Restart();
		Assert.False(Game_Resources.Instance.Missions[1, 0].objectives[2]);
	}

	[Fact]
	public void OptionsAreSavedAndApplied()
	{
		Harness.NewGame();
		Host.Frame();
		SndManager snd = Tagged<SndManager>("SndManager");
		Assert.True(snd.musicBubble.isPlaying);
		Harness.Click("Btn_Options");
		Assert.True(Harness.Find<UIToggle>("Btn_SoundOn").value && Harness.Find<UIToggle>("Btn_WaterOn").value);
		Harness.Click("Btn_SoundOff");
		Harness.Click("Btn_WaterOff");
		Assert.False(snd.musicBubble.isPlaying);
		Assert.False(Harness.Find<UIToggle>("Btn_SoundOn").value);
		// Both options are written to PlayerPrefs as 0 at once, before Back or any restart.
		Assert.Equal(0, PlayerPrefs.GetInt("soundvol"));
		Assert.Equal(0, PlayerPrefs.GetInt("water"));
		Harness.Restart();
		Host.Frame();
		// Looked up again because the old reference belongs to the world from before Restart.
		snd = Tagged<SndManager>("SndManager");
		Assert.False(snd.musicBubble.isPlaying);
		Harness.Click("Btn_Options");
		Assert.True(Harness.Find<UIToggle>("Btn_SoundOff").value && Harness.Find<UIToggle>("Btn_WaterOff").value);
		Assert.Equal(0, SaveSingleton.Instance.water);
		Harness.Click("Btn_SoundOn");
		Assert.True(snd.musicBubble.isPlaying);
		Harness.Click("Btn_Back");
		Play("USA_1");
		// The water option reaches a mission: with it off, the main camera's water effect is
		// disabled.
		Assert.False(Camera.main.GetComponent<CamWaterEffect>().enabled);
		Harness.NoErrors();
	}

	// A click sound plays once at a time and is removed when done; none while sound is off.
	[Fact]
	public void ClickSoundsOneAtATimeAndNoneWhenMuted()
	{
		Harness.NewGame();
		Transform anchor = GameObject.Find("SfxAnchor").transform;
		Harness.Click("Btn_Options");
		// Two toggle clicks a frame apart leave a single "click" child under the anchor, and
		// Host.Run(1f) then sees it removed.
		Harness.Click("Btn_WaterOff");
		Harness.Click("Btn_WaterOn");
		Assert.Equal(1, anchor.childCount);
		Assert.Equal("click", anchor.GetChild(0).name);
		Host.Run(1f);
		Assert.Equal(0, anchor.childCount);
		// Sound goes off first, so the water click that follows must add no child.
		Harness.Click("Btn_SoundOff");
		Harness.Click("Btn_WaterOff");
		Assert.Equal(0, anchor.childCount);
	}

	[Fact]
	public void LanguageSwitchReadsOtherColumn()
	{
		Harness.NewGame();
		Host.Frame();
		UILabel missions = GameObject.Find("Btn_Missions").transform.FindChild("Label").GetComponent<UILabel>();
		Assert.Equal("Missions", missions.text);
		// Setting currentLanguage and running one frame relabels text already on screen, here to
		// the Polish column.
		LocalizationManager.Instance.currentLanguage = LocalizationManager.Languages.Polski;
		Host.Frame();
		Assert.Equal("Misje", missions.text);
		Harness.Click("Btn_Options");
		Assert.Equal("Opcje", GameObject.Find("OptionsMenu").transform.FindChild("Label").GetComponent<UILabel>().text);
		LevelsLoader.LoadLevel(Levels.Menu_Main); // a menu loaded again keeps the language
		Host.Frame();
		Host.Frame();
		Assert.Equal("Misje", GameObject.Find("Btn_Missions").transform.FindChild("Label").GetComponent<UILabel>().text);
	}

	[Fact]
	public void RemoveAdsUnpaidStillAsksForAds()
	{
		Harness.NewGame();
		// The store logs the purchase as not paid, so no-ads stays off; a restore from Options
		// does not hide the button either.
		Harness.Click("Btn_RemoveAds");
		Assert.Contains("Log: Store: purchase of noads not paid", Host.Log);
		Harness.Click("Btn_Options");
		Harness.Click("Btn_Restore");
		Harness.Click("Btn_Back");
		Assert.True(Harness.Active("Btn_RemoveAds"));
		Play("USA_1");
		ObjectivesManager.Instance.Collect(3); // the mission summary opens and asks for an ad
		Assert.Contains("Log: Ad requested: NotRewarded", Host.Log);
	}

	// Owned no-ads (as a restore sets it) hides the button and no ad is asked for, in a mission too.
	[Fact]
	public void OwnedNoAdsHidesButtonAndSkipsAdsInMission()
	{
		Harness.NewGame();
		MonoBehaviourSingleton<AdsManager>.Instance.SetNoAds(true);
		Harness.Click("Btn_Options");
		// Options and Back show the start menu anew, so the button's visibility is checked after
		// it is redrawn with no-ads owned.
		Harness.Click("Btn_Back");
		Assert.False(Harness.Active("Btn_RemoveAds"));
		Play("USA_1");
		ObjectivesManager.Instance.Collect(3);
		Assert.DoesNotContain("Log: Ad requested: NotRewarded", Host.Log);
	}

	[Fact]
	public void AchievementsReportedAndListed()
	{
		Harness.NewGame();
		Play("USA_2");
		ObjectivesManager.Instance.Collect(1);
		Tagged<SocialLogic>("SocialLogic").ReportMultiAchv(); // as a multiplayer round end does
		// Collect(1) on USA_2 reports M2_1 and the multiplayer call reports Multi_1, in that
		// order, as the keys of the reported achievements.
		Assert.Equal(new[] { "M2_1", "Multi_1" }, UM_GameServiceManager.ReportedAchievements.Select(a => a.Key));
		Harness.Click("Btn_Pause");
		Harness.Click("Btn_MainMenu");
		// Leaving through pause and main menu, the trophy button lists each reported achievement
		// in the log at 100%.
		Harness.Click("Btn_Trophy");
		Assert.Contains("Log: Achievement M2_1: 100%", Host.Log);
		Assert.Contains("Log: Achievement Multi_1: 100%", Host.Log);
	}
}
