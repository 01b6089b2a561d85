// The pause screen and the tutorial messages, in USA_1 started from the menu.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts USA_1 through Harness.StartMission, drives it with key presses, clicks and
/// frames, and ends with Harness.NoErrors.
/// </summary>
public class PauseTutorialTests
{
	/// <summary>
	/// Tip is a spot where the tutorial trigger fires once the player is moved there. Spot is where
	/// the enter and exit zones are both built, so one move fires the enter zone and the next move
	/// away fires the exit zone.
	/// </summary>
	static readonly Vector3 Tip = new Vector3(0f, -35f, 0f), Spot = new Vector3(-20f, -5f, 0f);

	/// <summary>
	/// The frame after the press lets the scene handle Escape before the caller asserts anything.
	/// </summary>
	static void Back() { Host.Press(KeyCode.Escape); Host.Frame(); }

	/// <summary>
	/// The position is set directly rather than driven, and the following frame lets trigger
	/// colliders report the enter or exit.
	/// </summary>
	static void MoveTo(Component c, Vector3 pos) { c.transform.position = pos; Host.Frame(); }

	// A new object added to the running scene, as the scene would hold it.
	static GameObject Obj(string name, bool active, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// Tests create switch targets inactive, so a later activeSelf of true can only come from a
		// trigger or message.
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Builds a 4-unit trigger box centred on pos and returns the added component of type T, which
	/// the caller then configures.
	/// </summary>
	static T Zone<T>(string name, Vector3 pos) where T : Component
	{
		GameObject go = Obj(name, true);
		go.transform.position = pos;
		BoxCollider box = go.AddComponent<BoxCollider>();
		// As a trigger the box reports objects passing through it instead of stopping them.
		box.isTrigger = true;
		box.size = Vector3.one * 4f;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Checks that time scale, game state and the pause screen all agree: 0, GAME_PAUSED and shown,
	/// or 1, GAME_STARTED and hidden.
	/// </summary>
	static void Paused(bool on)
	{
		Assert.Equal(on ? 0f : 1f, Time.timeScale);
		Assert.Equal(on ? GameStates.GAME_PAUSED : GameStates.GAME_STARTED, Game.currentState);
		Assert.Equal(on, Harness.Active("PauseScreen"));
	}

	[Fact]
	public void PauseButtonFreezesTheGameAndFadesInThePauseScreen()
	{
		Player p = Harness.StartMission();
		TweenAlpha fade = Harness.Find<TweenAlpha>("Fader");
		UICamera hud = Cameras.Instance.cam_HUD.GetComponent<UICamera>();
		// Steering right for three frames and then running 1 s gets the sub moving, so the
		// unchanged position during the pause shows that it is frozen.
		for (int i = 0; i < 3; i++) { Host.Press(KeyCode.RightArrow); Host.Frame(); }
		Host.Run(1f);
		Harness.Click("Btn_Pause");
		Paused(true);
		Assert.False(hud.enabled);
		Vector3 pos = p.transform.position;
		// With time scale 0, Time.time stays put through 1.1 s of host time, and so does the
		// player.
		float time = Time.time;
		Host.Run(1.1f);
		Assert.Equal(pos, p.transform.position);
		Assert.Equal(time, Time.time);
		// The fader has reached 0.7 while paused and is back to 0 within 0.6 s of resuming.
		Assert.Equal(0.7f, fade.value, 3);
		Harness.Click("Btn_Resume");
		Paused(false);
		Assert.True(hud.enabled);
		Host.Run(0.6f);
		Assert.Equal(0f, fade.value, 3);
		Assert.NotEqual(pos, p.transform.position);
		Harness.NoErrors();
	}

	[Fact]
	public void BackButtonTogglesThePauseInStepWithTheButtons()
	{
		Harness.StartMission();
		// Escape and the on-screen buttons change the same pause state, so any mix of them
		// alternates pause and resume.
		Back();
		Paused(true);
		Harness.Click("Btn_Resume");
		Paused(false);
		Back();
		Paused(true);
		Back();
		Paused(false);
		Harness.NoErrors();
	}

	[Fact]
	public void RestartReloadsTheLevelRunningWithAWorkingPause()
	{
		Player first = Harness.StartMission();
		Harness.Click("Btn_Pause");
		Harness.Click("Btn_Restart");
		// The reload is observed only on the next frame.
		Host.Frame();
		Assert.Equal("USA_Scene_1", Application.loadedLevelName);
		// Unity's == reports the old Player as null once the reload has destroyed it.
		Assert.True(first == null);
		Assert.True(Player.Instance != null);
		// The new level starts unpaused even though Restart was clicked from the pause screen.
		Paused(false);
		Back();
		Paused(true);
		Harness.NoErrors();
	}

	[Fact]
	public void MainMenuLeavesThePauseForTheStartMenu()
	{
		Harness.StartMission();
		Back();
		Harness.Click("Btn_MainMenu");
		// The menu scene is checked only after a frame, once the load has happened.
		Host.Frame();
		Assert.Equal("Menu_Main", Application.loadedLevelName);
		Assert.Equal(GameStates.MAIN_MENU_START, Game.currentState);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Harness.Active("Btn_Missions"));
		// The back button now belongs to the start menu: it opens the quit window.
		Back();
		Assert.True(Harness.Active("ExitWindow"));
		Harness.NoErrors();
	}

	[Fact]
	public void DivingIntoTheTipShowsThePausedMessageUntilClicked()
	{
		Player p = Harness.StartMission();
		// The trigger's four lists are filled with freshly made objects, so each switch it
		// performs can be seen by itself.
		TriggerMessageInfo tip = GameObject.Find("TutorialTrigger").GetComponent<TriggerMessageInfo>();
		GameObject war = GameObject.FindGameObjectWithTag("Menu_WarScene"), tabs = GameObject.Find("Tabs"), fire = GameObject.Find("Btn_Fire");
		GameObject arrow = Obj("Arrow", false, war), next = Obj("NextTip", false, war);
		arrow.AddComponent<TutorialToObject>().ToObj = fire;
		tip.ActiveOther = new[] { arrow };
		tip.DeactiveOther = new[] { tabs };
		tip.ActiveAfterClick = new[] { next, tabs };
		tip.DeactiveAfterClick = new[] { arrow };
		// Five frames of diving, then up to 60 half-second steps (30 s at most) wait for the
		// message; if it never appears, the assert below fails instead of the loop running on.
		for (int i = 0; i < 5; i++) { Host.Press(KeyCode.DownArrow); Host.Frame(); }
		for (int i = 0; i < 60 && !Harness.Active("Msg_Tutorial"); i++) Host.Run(0.5f);

		Assert.True(Harness.Active("Msg_Tutorial"));
		// While shown, the message freezes time, blocks clicks and hides the pause button.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Harness.Active("BlockClicks"));
		Assert.False(Harness.Active("Btn_Pause"));
		Assert.True(arrow.activeSelf);
		// TutorialToObject places the arrow on the fire button as soon as the arrow is activated.
		Assert.Equal(fire.transform.position, arrow.transform.position);
		Assert.False(tabs.activeSelf);
		Vector3 pos = p.transform.position;
		Host.Run(1f);
		Assert.Equal(pos, p.transform.position);

		Harness.Click("Msg_Tutorial");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Harness.Active("BlockClicks"));
		Assert.True(next.activeSelf && tabs.activeSelf);
		Assert.False(arrow.activeSelf);
		// Unlike the test below, where DestroySelf is switched off, the trigger is no longer
		// active after the click.
		Assert.False(Harness.Active("TutorialTrigger"));
		// The message itself closes one frame after the click, and only then does the pause button
		// return.
		Host.Frame();
		Assert.False(Harness.Active("Msg_Tutorial"));
		Assert.True(Harness.Active("Btn_Pause"));
		Harness.NoErrors();
	}

	[Fact]
	public void BackButtonDismissesTheMessageOnceAndThenPauses()
	{
		Player p = Harness.StartMission();
		MoveTo(p, Tip);
		Assert.True(Harness.Active("Msg_Tutorial"));
		// Escape while the message is shown dismisses it instead of pausing.
		Back();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Harness.Active("PauseScreen"));
		Assert.Equal(GameStates.GAME_STARTED, Game.currentState);
		// The message still stands this frame, but it let go of the back button.
		Back();
		Paused(true);
		Harness.NoErrors();
	}

	[Fact]
	public void MessageTriggerFiresOnceForItsTagsAndHonoursItsSwitches()
	{
		Player p = Harness.StartMission();
		TriggerMessageInfo tip = GameObject.Find("TutorialTrigger").GetComponent<TriggerMessageInfo>();
		GameObject war = GameObject.FindGameObjectWithTag("Menu_WarScene");
		GameObject hint = Obj("Hint", false, war), next = Obj("NextTip", false, war);
		// With Pause, DestroySelf and BlockHud off, the message shows while time keeps running and
		// clicks stay open, and the trigger survives the click.
		tip.Pause = tip.DestroySelf = tip.ToActiveObject.BlockHud = false;
		// The same one-element array serves both lists, so hint comes on with the message and is
		// due to go off after the click.
		tip.ActiveOther = tip.DeactiveAfterClick = new[] { hint };
		tip.ActiveAfterClick = new[] { next };
		// After Btn_SkipTips has called ClearAfterClick, the message click leaves both hint and
		// next inactive.
		Scenes.Button(war, "Btn_SkipTips", Scenes.Call(tip, "ClearAfterClick"));

		// An untagged collider passing through the trigger must not show the message.
		GameObject stranger = Obj("Stranger", true);
		stranger.AddComponent<SphereCollider>();
		MoveTo(stranger.transform, Tip);
		MoveTo(stranger.transform, Vector3.zero);
		Assert.False(Harness.Active("Msg_Tutorial"));

		MoveTo(p, Tip);
		// The extra frame gives the message time to open after the trigger fires.
		Host.Frame();
		Assert.True(Harness.Active("Msg_Tutorial") && hint.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Harness.Active("BlockClicks"));
		Harness.Click("Btn_SkipTips");
		Harness.Click("Msg_Tutorial");
		Assert.False(hint.activeSelf || next.activeSelf);
		Assert.True(Harness.Active("TutorialTrigger"));

		// Leaving and re-entering does not bring hint back, so the surviving trigger fires only
		// once.
		MoveTo(p, Scenes.PlayerStart);
		MoveTo(p, Tip);
		Host.Frame();
		Assert.False(hint.activeSelf);
		Harness.NoErrors();
	}

	[Fact]
	public void EnterAndExitZonesSwitchObjectsForTheirTags()
	{
		Player p = Harness.StartMission();
		GameObject a = Obj("A", false), b = Obj("B", true);
		TriggerEnterActivate enter = Zone<TriggerEnterActivate>("EnterZone", Spot);
		// Two tags are accepted, and a null entry in activate must be skipped without error.
		enter.tags = new[] { "Flare", GameTags.Player };
		enter.activate = new[] { a, null };
		enter.deactivate = new[] { b };
		enter.destroySelf = true;
		TriggerExitActivate exit = Zone<TriggerExitActivate>("ExitZone", Spot);
		exit.tags = new[] { GameTags.Player };
		exit.activate = new[] { a, b };
		exit.deactivate = new[] { a, null };

		GameObject stranger = Obj("Stranger", true);
		stranger.AddComponent<SphereCollider>();
		// A collider with neither tag passes through both zones and switches nothing.
		MoveTo(stranger.transform, Spot);
		MoveTo(stranger.transform, Vector3.zero);
		Assert.True(!a.activeSelf && b.activeSelf);

		MoveTo(p, Spot);
		Assert.True(a.activeSelf && !b.activeSelf);
		// The enter zone has destroyed itself after firing once.
		Assert.True(enter == null);
		MoveTo(p, Scenes.PlayerStart);
		// Activation runs first, so an object in both lists ends inactive.
		Assert.True(!a.activeSelf && b.activeSelf);

		// The exit zone stays and fires again; the spent enter zone does not.
		b.SetActive(false);
		// Entering again changes nothing, because the spent enter zone is gone and the exit zone
		// reacts only to leaving.
		MoveTo(p, Spot);
		Assert.False(a.activeSelf || b.activeSelf);
		MoveTo(p, Scenes.PlayerStart);
		// Leaving again activates b, showing that the exit zone is still there.
		Assert.True(b.activeSelf);
		Harness.NoErrors();
	}

	[Fact]
	public void TutorialHelpersSwitchScriptsAndPointAtTargets()
	{
		Player p = Harness.StartMission();
		Stering steer = p.GetComponent<Stering>();
		GameObject war = GameObject.FindGameObjectWithTag("Menu_WarScene"), fire = GameObject.Find("Btn_Fire");
		GameObject arrow = Obj("Arrow", false, war);
		TutorialToObject point = arrow.AddComponent<TutorialToObject>();
		point.ToObj = fire;
		// The arrow becomes active with its pointer disabled, so it does not move until the hold
		// enables it.
		point.enabled = false;
		arrow.SetActive(true);

		// Holding the button points the arrow and takes the steering away; letting go swaps the lists back.
		ToggleScriptsOnPress hold = GameObject.Find("Btn_Flares").AddComponent<ToggleScriptsOnPress>();
		hold.activate = new MonoBehaviour[] { point };
		hold.deactivate = new MonoBehaviour[] { steer };
		// Sends the same OnPress message a touch down on the button would send.
		UICamera.Notify(hold.gameObject, "OnPress", true);
		Assert.True(point.enabled && !steer.enabled);
		Assert.Equal(fire.transform.position, arrow.transform.position);
		UICamera.Notify(hold.gameObject, "OnPress", false);
		Assert.True(!point.enabled && steer.enabled);

		// Unassigned and destroyed entries are skipped.
		MonoBehaviour gone = Obj("Gone", true).AddComponent<TutorialToObjectOther>();
		// After DestroyImmediate, gone is a destroyed reference rather than a plain null.
		UnityEngine.Object.DestroyImmediate(gone);
		DisableComponents off = arrow.AddComponent<DisableComponents>();
		off.components = new MonoBehaviour[] { steer, null, gone };
		// Set(false) turns the listed components off and Set(true) turns them back on, passing
		// over the null and destroyed entries.
		arrow.SendMessage("Set", false);
		Assert.False(steer.enabled);
		arrow.SendMessage("Set", true);
		Assert.True(steer.enabled);

		arrow.AddComponent<TutorialToObjectOther>();
		// Lunch moves the arrow onto the given transform's position.
		arrow.SendMessage("Lunch", p.transform);
		Assert.Equal(p.transform.position, arrow.transform.position);
		Harness.NoErrors();
	}
}
