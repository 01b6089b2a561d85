// Objectives, the mission summary, Restart and Continue, and the USA_4/6/7 mission scripts, started from the menu.
using System.Linq;
using UnityEngine;
using Xunit;

public class ObjectiveTests
{
	/// <summary>
	/// The tests compare these keys as ordered arrays, so the order of reporting matters.
	/// </summary>
	static string[] Achievements() { return UM_GameServiceManager.ReportedAchievements.Select(a => a.Key).ToArray(); }

	/// <summary>
	/// activeInHierarchy is false while any parent is inactive, so the tests open the objectives
	/// tab before reading stars.
	/// </summary>
	static bool[] Stars() { return HUD_Items.Instance.objectivesTab.objectives.Select(o => o.star_on.activeInHierarchy).ToArray(); }

	// A message box shown by a mission script; the player reads it (a frame) and taps it.
	static void Dismiss(string message)
	{
		// The message name doubles as the failure text, so a failed check names the missing box.
		Assert.True(Harness.Active(message), message);
		Host.Frame();
		Harness.Click(message);
	}

	static string Text(string label) { return Harness.Find<UILabel>(label).text; }

	// The summary's headline sprite and medal: accomplished with a medal, or aborted without one.
	static void AssertSummary(bool accomplished, string medal)
	{
		Assert.True(Harness.Active("Btn_Continue") && Harness.Active("Btn_Restart"));
		Assert.Equal(GameStates.GAME_OVER, Game.currentState);
		// The headline sprite depends on the outcome alone; the medal sprite is enabled exactly
		// when a medal is expected, and only then is its name checked.
		Assert.Equal(accomplished ? "win_mission_accomplished" : "mission_aborted", Harness.Find<UISprite>("Sprite-mission_accomplished").spriteName);
		UISprite sprite = Harness.Find<UISprite>("Sprite-Medal");
		Assert.Equal(medal != null, sprite.enabled);
		if (medal != null) Assert.Equal(medal, sprite.spriteName);
	}

	static void SinkWithTorpedoes(Player p, GameObject target)
	{
		// Fires up to 8 shots and stops once the target is destroyed; each shot waits up to 600
		// frames for the torpedo to end, plus half a second.
		for (int shot = 0; shot < 8 && target; shot++)
		{
			Harness.Click("Btn_Fire");
			for (int i = 0; i < 600 && p.playerShooting.GetCurTorpedo(); i++) Host.Frame();
			Host.Run(0.5f);
		}
		Assert.False(target);
	}

	[Fact]
	public void EscapingCollectsTheObjectivesSavesThemAndOpensTheSummary()
	{
		Player p = Harness.StartMission("USA_6");
		Host.Run(1f);
		Harness.Click("btnObjectives");
		UILabel countdown = GameObject.Find("TimeCounter").GetComponentInChildren<UILabel>();
		// One second into USA_6's five-minute countdown it reads "4:59", with no star yet.
		Assert.Equal("4:59", countdown.text);
		Assert.Equal(new[] { false, false, false }, Stars());

		// The escape zone pauses the game behind a message; its click completes the mission.
		Harness.Place(p, Scenes.EscapeZonePos);
		// Time stands still and the summary waits until the message is clicked.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Harness.Active("Btn_Continue"));
		Dismiss("Msg_Escaped");

		// Escaping gives all three stars and reports them in order as M6_1 to M6_3, earning gold.
		Assert.Equal(new[] { true, true, true }, Stars());
		Assert.Equal(new[] { "M6_1", "M6_2", "M6_3" }, Achievements());
		AssertSummary(true, "medal_gold_usa");
		Assert.Equal(0f, Time.timeScale); // the summary stays frozen after the message's click
		// One second played reads "00:01 MIN".
		Assert.Equal("00:01 MIN", Text("Label-time-val"));
		Assert.Equal("1280.0", Text("Label-depth-val"));
		Assert.Equal("00.0 PERCENTAGE", Text("Label-accuracy-val"));
		Assert.Equal("0", Text("Label-killed-val"));
		Assert.False(Harness.Active("Label-fail"));

		// Continue: back to the mission list, the mission's stars read from the save.
		Harness.Click("Btn_Continue");
		Host.Frame();
		Assert.Equal("Menu_Main", Application.loadedLevelName);
		Assert.Equal(GameStates.MAIN_MENU_MISSIONS, Game.currentState);
		Assert.True(Harness.Active("USA_6"));
		Harness.NoErrors();
		// After a restart the stars come from the save: index 5 is USA_6 and now true, while index
		// 4 stays false.
		Harness.Restart();
		Assert.Equal(new[] { true, true, true }, Game_Resources.Instance.USA_Missions[5].objectives);
		Assert.Equal(new[] { false, false, false }, Game_Resources.Instance.USA_Missions[4].objectives);
	}

	[Fact]
	public void AnObjectiveCountsOnceAndTheThirdOpensTheSummary()
	{
		Harness.StartMission("USA_2");
		Harness.Click("btnObjectives");
		// Collecting objective 2 twice counts it once: one achievement, a count of 1, and only the
		// middle star lit.
		ObjectivesManager.Instance.Collect(2);
		ObjectivesManager.Instance.Collect(2);
		Assert.Equal(new[] { "M2_2" }, Achievements());
		Assert.Equal(1, ObjectivesManager.Instance.numObjectivesComplete);
		Assert.Equal(new[] { false, true, false }, Stars());
		Assert.False(ObjectivesManager.Instance.isMissionComplete);
		Assert.False(Harness.Active("Btn_Continue"));

		// Collecting objective 3 ends the mission even without objective 1; two stars give silver,
		// and the save keeps that pattern.
		ObjectivesManager.Instance.Collect(3);
		Assert.Equal(new[] { "M2_2", "M2_3" }, Achievements());
		AssertSummary(true, "medal_silver_usa");
		Assert.Equal(new[] { false, true, true }, Game_Resources.Instance.USA_Missions[1].objectives);
		Harness.NoErrors();
	}

	[Fact]
	public void KillingTheGuardCostsObjectiveOneAndTheSummaryTimeRoundsToAMinute()
	{
		Player p = Harness.StartMission("USA_6");
		// At the spawn zone only the guard is created; the sub is then put 25 units to its left to
		// torpedo it.
		Harness.Place(p, Scenes.SpawnZone);
		Assert.Equal(new[] { "EnemyGuard" }, Object.FindObjectsOfType<Enemy>().Select(e => e.name));
		Harness.Place(p, Scenes.GuardPos + new Vector3(-25f, 0f, 0f));
		SinkWithTorpedoes(p, GameObject.Find("EnemyGuard"));

		// Escaping at 59.6 s: the countdown shows 4:00 and the summary a full minute, never "00:60".
		Harness.Place(p, Scenes.GuardPos + new Vector3(-40f, 0f, 0f));
		while (Time.timeSinceLevelLoad < 59.58f) Host.Frame();
		Harness.Place(p, Scenes.EscapeZonePos);
		// 300 - 59.6 = 240.4 seconds remain, which shows as "4:00".
		Assert.Equal("4:00", GameObject.Find("TimeCounter").GetComponentInChildren<UILabel>().text);
		Dismiss("Msg_Escaped");
		// Killing the guard loses M6_1, so only two achievements remain, earning silver, with one
		// kill counted.
		Assert.Equal(new[] { "M6_2", "M6_3" }, Achievements());
		AssertSummary(true, "medal_silver_usa");
		// 59.6 seconds rounds to a full minute.
		Assert.Equal("01:00 MIN", Text("Label-time-val"));
		Assert.Equal("1", Text("Label-killed-val"));
		Harness.NoErrors();
	}

	// Full ahead into the guard, the sub stays on the play plane (z 0), in line with the escape zone.
	[Fact]
	public void PushingAgainstTheGuardKeepsTheSubOnThePlayPlane()
	{
		Player p = Harness.StartMission("USA_6");
		Harness.Place(p, Scenes.GuardPos + new Vector3(-25f, 0f, 0f));
		Harness.Find<UISlider>("slider_back_setSpeedX").value = 1f;
		// Thirty seconds at full ahead against the guard must leave z at exactly 0.
		Host.Run(30f);
		Assert.Equal(0f, p.transform.position.z);
		Harness.NoErrors();
	}

	[Fact]
	public void WhenTheCountdownRunsOutTheMissionIsLost()
	{
		Player p = Harness.StartMission("USA_6");
		Harness.Place(p, Scenes.PlayerStart + Vector3.down * 20f);
		// At 299.5 seconds the mission is still running; a second later the countdown reads "0:00"
		// and the summary shows an aborted mission.
		Host.Run(299.5f);
		Assert.Equal(GameStates.GAME_STARTED, Game.currentState);
		Host.Run(1f);
		Assert.Equal("0:00", GameObject.Find("TimeCounter").GetComponentInChildren<UILabel>().text);
		AssertSummary(false, null);
		// The time shows the full five minutes, the fail label is visible and nothing is reported.
		Assert.Equal("05:00 MIN", Text("Label-time-val"));
		Assert.True(Harness.Active("Label-fail"));
		Assert.Empty(Achievements());
		Harness.NoErrors();
	}

	[Fact]
	public void SpottedBeforeThePassFailsTheMissionWithItsCauseAndRestartBeginsAgain()
	{
		Player p = Harness.StartMission("USA_4");
		// This spot, short of the pass, gets the sub spotted, which pauses the game behind a
		// message.
		Harness.Place(p, new Vector3(100f, -30f, 0f));
		Assert.Equal(0f, Time.timeScale);
		Dismiss("Msg_Spotted");

		AssertSummary(false, null);
		Assert.True(MissionFailLogic.Instance.FailMission);
		Assert.Equal("You have been spotted", Text("Label-fail"));
		// A failed summary hides the kill and accuracy values and saves no stars for USA_4, index
		// 3.
		Assert.False(Harness.Active("Label-killed-val") || Harness.Active("Label-accuracy-val"));
		Assert.Empty(Achievements());
		Assert.Equal(new[] { false, false, false }, Game_Resources.Instance.USA_Missions[3].objectives);

		// Restart reloads USA_4 running at normal speed, with the fail flag cleared and the sub
		// back at the start.
		Harness.Click("Btn_Restart");
		Host.Frame();
		Assert.Equal("USA_Scene_4", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameStates.GAME_STARTED, Game.currentState);
		Assert.False(Harness.Active("Btn_Continue") || Harness.Active("Msg_Spotted"));
		Assert.False(MissionFailLogic.Instance.FailMission);
		Assert.True(Vector3.Distance(Scenes.PlayerStart, Player.Instance.transform.position) < 0.1f);
		Harness.NoErrors();
	}

	[Fact]
	public void PastTheFleetATorpedoOnTheChainLiftsTheMineIntoTheDestroyer()
	{
		Player p = Harness.StartMission("USA_4");
		// Reaching the pass reports M4_1 and pauses until the message is dismissed.
		Harness.Place(p, Scenes.StealthPassPos);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new[] { "M4_1" }, Achievements());
		Dismiss("Msg_StealthPass");
		Assert.Equal(1f, Time.timeScale);

		// Firing is no longer a fault: the torpedo frees the big mine, which rises into the destroyer's hull.
		Harness.Place(p, new Vector3(85f, -60f, 0f));
		Harness.Click("Btn_Fire");
		Transform mine = GameObject.Find("BigMine").transform;
		Host.Run(2f);
		Assert.False(Harness.Active("Msg_Spotted"));
		Assert.True(mine.position.y > Scenes.BigMinePos.y + 5f);
		// Waits up to 600 frames for the mission to leave the running state.
		for (int i = 0; i < 600 && Game.currentState == GameStates.GAME_STARTED; i++) Host.Frame();

		// The mine and the destroyer are both gone, all three objectives are reported, and gold is
		// earned with one kill.
		Assert.False(mine);
		Assert.Empty(Harness.Find<ShipManager>("ShipManager").ShipsArr.Where(s => s.name == "Destroyer"));
		Assert.Equal(new[] { "M4_1", "M4_2", "M4_3" }, Achievements());
		AssertSummary(true, "medal_gold_usa");
		Assert.Equal("1", Text("Label-killed-val"));
		Harness.NoErrors();
	}

	[Fact]
	public void HittingTheGeneralCompletesObjectiveOneAndTeleportsThePlayer()
	{
		Player p = Harness.StartMission("USA_7");
		// Only USA_7's captain talk shows, and it is gone after 5.1 seconds.
		Assert.True(Harness.Active("Talk_USA_7"));
		Assert.False(Harness.Active("Talk_USA_1") || Harness.Active("Talk_ZSRR_7"));
		Host.Run(5.1f);
		Assert.False(Harness.Active("CaptainTalk"));

		GameObject general = GameObject.Find("EnemyGeneral");
		// Fires from 35 units left of the general and waits up to 600 frames for the hit message,
		// which reports M7_1 and pauses the game.
		Harness.Place(p, Scenes.GeneralPos + new Vector3(-35f, 0f, 0f));
		Harness.Click("Btn_Fire");
		for (int i = 0; i < 600 && !Harness.Active("Msg_GeneralHit"); i++) Host.Frame();
		Assert.Equal(new[] { "M7_1" }, Achievements());
		Assert.Equal(0f, Time.timeScale);
		Assert.True(general.GetComponent<EnemyStats>().Health < 100f);
		Assert.False(Harness.Active("Btn_Continue"));

		Dismiss("Msg_GeneralHit");
		// After the message, the general is hidden and the sub is moved to the teleport point,
		// with the mission still running.
		Host.Run(0.5f);
		Assert.False(Harness.Active("EnemyGeneral"));
		Assert.True(Vector3.Distance(Scenes.TeleportPos, p.transform.position) < 0.1f);
		Assert.False(Harness.Active("Btn_Continue"));
		Harness.NoErrors();
	}
}
