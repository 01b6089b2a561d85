// USA_1 started from the menu: steering, torpedo, sonar, flares, damage and repair.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MissionTests
{
	/// <summary>
	/// Steps at most seconds × 60 frames, so 5 seconds allows 300, and stops early once the
	/// condition holds. The condition is checked once more at the end, so a condition that first
	/// turns true on the last frame still counts.
	/// </summary>
	static bool RunUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++) Host.Frame();
		return done();
	}

	/// <summary>
	/// Presses the key and then runs two frames, so the assertion that follows a Key call reads the
	/// state those frames leave.
	/// </summary>
	static void Key(KeyCode k) { Host.Press(k); Host.Frame(); Host.Frame(); }
	static void Tap() { Key(KeyCode.Mouse0); }
	/// <summary>
	/// Joins the prefix to the short name, so "setSpeedX" finds "slider_back_setSpeedX".
	/// </summary>
	static UISlider Slider(string n) { return Harness.Find<UISlider>("slider_back_" + n); }
	/// <summary>
	/// Read from the singleton on every use. The tests rely on this order: index 0 is Sonar, 1
	/// Torpedo, 2 Balast, 3 Steering.
	/// </summary>
	static HUD_EngineRoom.ShipPart[] Parts { get { return HUD_EngineRoom.Instance.shipParts; } }

	// Puts the sub at x on the start depth, at rest (x 30..50 is the enemy's spawn zone, the enemy patrols near 80).
	static void Place(Player p, float x, float y = -5f)
	{
		// Velocity is cleared along with the position so the sub starts at rest; the frame then
		// lets the game act on the new spot.
		p.transform.position = new Vector3(x, y, 0f);
		p.rigidbody.velocity = Vector3.zero;
		Host.Frame();
	}

	static void Repair(string part, HUD_EngineRoom.ShipPart p)
	{
		// Clicks the part's button, for example "Btn_RepairSteering", until the part is no longer
		// damaged. The 1000-click cap ends the loop even if the part never heals.
		for (int i = 0; i < 1000 && p.isDamaged; i++) Harness.Click("Btn_Repair" + part);
	}

	[Fact]
	public void SlidersAndArrowKeysSteerTheSub()
	{
		Player p = Harness.StartMission();
		Stering s = p.steering;
		Transform cam = Camera.main.transform;
		float camX = cam.position.x;
		Vector3 facing = p.transform.forward;
		int above = 0, under = 0;
		// Subscribed before any movement, so the counts cover only what this test causes.
		GameEvents.PlayerAboveWater += () => above++;
		GameEvents.PlayerUnderWater += () => under++;
		// A set-speed of 0 means full reverse: after 10 seconds the x velocity must lie within 5%
		// of -MaxSpeed and the sub must face left.
		Slider("setSpeedX").value = 0f;
		Host.Run(10);
		Assert.InRange(s.currentVelocity.x, -s.MaxSpeed, -0.95f * s.MaxSpeed);
		Assert.Equal(Stering.Look.Left, s.look);
		Assert.True(Vector3.Dot(p.transform.forward, facing) < -0.9f);
		Assert.InRange(Slider("curSpeedX").value, 0f, 0.03f);
		// The label shows the x velocity times 8, rounded to a whole number; a velocity of -2
		// reads "-16".
		Assert.Equal((s.currentVelocity.x * 8).ToString("0"), Harness.Find<UILabel>("LabelX").text);
		// The camera trails the sub: its shift since the start stays below 70% of the sub's x.
		Assert.True(cam.position.x - camX < p.transform.position.x * 0.7f);

		// A setting of 0.5 is stop for x; five Up presses push the depth slider to its top of 1.
		Slider("setSpeedX").value = 0.5f;
		for (int i = 0; i < 5; i++) Key(KeyCode.UpArrow);
		Assert.Equal(1f, Slider("setSpeedY").value);
		// Reaching the surface switches gravity on, returns the depth slider to 0.5 and leaves a
		// splash.
		Assert.True(RunUntil(() => above > 0, 10));
		Assert.True(p.rigidbody.useGravity);
		Assert.Equal(0.5f, Slider("setSpeedY").value);
		Assert.NotNull(GameObject.Find("WaterSplash(Clone)"));
		// The dive back under must follow within 3 seconds and raise the under-water event exactly
		// once.
		Assert.True(RunUntil(() => GameObject.Find("dive") != null, 3));
		Assert.Equal(1, under);
		Assert.Equal(s.currentVelocity.y.ToString("0.0"), Harness.Find<UILabel>("LabelY").text);

		// Full speed with the default maximum speed of 2 turns the sub to face its way.
		s.MaxSpeed = 2f;
		Slider("setSpeedX").value = 1f;
		Host.Run(10);
		Assert.Equal(Stering.Look.Right, s.look);
		Harness.NoErrors();
	}

	// A damaged steering or ballast part holds its set-speed slider at stop until repaired.
	[Fact]
	public void DamagedSteeringAndBallastHoldTheirSliders()
	{
		Player p = Harness.StartMission();
		// Seven Alpha4 presses are enough to leave the steering part damaged, as the next line
		// checks.
		for (int i = 0; i < 7; i++) Key(KeyCode.Alpha4);
		Assert.True(HUD_EngineRoom.Instance.steeringPart.isDamaged);
		Slider("setSpeedX").value = 1f;
		Slider("setSpeedY").value = 0.2f;
		Host.Run(2);
		// The damaged steering snaps setSpeedX back to 0.5 and x velocity stays near zero, while
		// the free ballast keeps 0.2 and the sub sinks.
		Assert.Equal(0.5f, Slider("setSpeedX").value);
		Assert.Equal(0f, p.steering.currentVelocity.x, 2);
		Assert.Equal(0.2f, Slider("setSpeedY").value);
		Assert.True(p.steering.currentVelocity.y < -0.5f);
		// After seven Alpha3 presses, setSpeedY is pulled back to 0.5 within a tenth of a second.
		for (int i = 0; i < 7; i++) Key(KeyCode.Alpha3);
		Host.Run(0.1f);
		Assert.Equal(0.5f, Slider("setSpeedY").value);
		// Only the steering part is repaired; setSpeedX then holds 1 and the sub moves forward.
		Repair("Steering", HUD_EngineRoom.Instance.steeringPart);
		Slider("setSpeedX").value = 1f;
		Host.Run(2);
		Assert.Equal(1f, Slider("setSpeedX").value);
		Assert.True(p.steering.currentVelocity.x > 0.5f);
		Harness.NoErrors();
	}

	[Fact]
	public void FireButtonLaunchesTorpedoTheCameraFollowsUntilItsLifeEnds()
	{
		Player p = Harness.StartMission();
		// The torpedo countdown label sits under "torpedoLabels" of the war-scene menu.
		UILabel timer = GameObject.FindGameObjectWithTag("Menu_WarScene").transform.FindChild("torpedoLabels").GetComponentInChildren<UILabel>();
		Harness.Click("Btn_Fire");
		Torpedo t = Object.FindObjectOfType<Torpedo>();
		Assert.Equal(GameTags.Player, t.torpedoHolder);
		Assert.True(Harness.Active("Label-torpedo"));
		// A second click while a torpedo is running adds no second torpedo.
		Harness.Click("Btn_Fire");
		Assert.Single(Object.FindObjectsOfType<Torpedo>());
		// About a second after launch the camera follows the torpedo, and the countdown reads
		// "04".
		Host.Run(1.1f);
		Assert.Equal(CameraManager.CamStates.FOLLOW_TORPEDO, CameraManager.Instance.currentState);
		Assert.Same(t.transform, Camera.main.GetComponent<FollowTorpedo>().lookAt);
		Assert.Equal("04", timer.text);
		Assert.True(t.transform.position.x > 10f);
		// After a little over five seconds in total, the torpedo is gone, has exploded, its
		// countdown reads "00" and the tab is ready again.
		Host.Run(4f);
		Assert.True(t == null);
		Assert.NotNull(GameObject.Find("UnderwaterExplosion(Clone)"));
		Assert.Equal("00", timer.text);
		Assert.True(HUD_Items.Instance.torpedoTab.isTorpedoReady);
		// The explosion is far from the sub, so every part keeps 100 health.
		Assert.All(Parts, x => Assert.Equal(100f, x.health));
		// A tap brings the camera back to the player within 5 seconds; Alpha1 then fires exactly
		// one new torpedo.
		Tap();
		Assert.True(RunUntil(() => CameraManager.Instance.currentState == CameraManager.CamStates.FOLLOW_PLAYER, 5));
		Key(KeyCode.Alpha1);
		Assert.Single(Object.FindObjectsOfType<Torpedo>());
		Harness.NoErrors();
	}

	// On the rock wall the blast hurts the sub in range.
	[Fact]
	public void TorpedoExplodesOnTerrain()
	{
		Player p = Harness.StartMission();
		// At x -20 the sub faces away from the wall; reversing with setSpeedX 0 turns it left
		// within 8 seconds.
		Place(p, -20f);
		Slider("setSpeedX").value = 0f;
		Assert.True(RunUntil(() => p.steering.look == Stering.Look.Left, 8));
		Harness.Click("Btn_Fire");
		Torpedo t = Object.FindObjectOfType<Torpedo>();
		// The torpedo must blow up within 3 seconds between x -36 and -34, and that close blast
		// lowers at least one part below 100.
		Assert.InRange(End(t, 3).x, -36f, -34f);
		Assert.Contains(Parts, x => x.health < 100f);
		Harness.NoErrors();
	}

	[Fact]
	public void SonarSweepsAndTheFullSonarFiresAtTheAimedPoint()
	{
		Player p = Harness.StartMission();
		MapFollowShader map = Object.FindObjectOfType<MapFollowShader>();
		SonarMapController sonar = HUD_Items.Instance.sonarMapController;
		float x0 = map.target.position.x;
		Host.Run(0.5f);
		// The sweep target moves more than 30 units to the right within half a second.
		Assert.True(map.target.position.x > x0 + 30f);
		Vector3 blip = p.transform.position + map.sonarLevelOffset;
		// The sub's sonar dot sits at its position plus the sonar level offset, on z 10.
		Assert.True((new Vector3(blip.x, blip.y, 10f) - p.transform.FindChild("SonarDot(Clone)").position).magnitude < 0.01f);

		// Full-screen sonar hides the action buttons.
		Harness.Click("SonarMap");
		Assert.Equal(SonarMapController.SonarStates.FULL_SCREEN, sonar.sonarState);
		Assert.False(Harness.Active("Container-Buttons"));
		Torpedo t = SonarShot(sonar, 0.1f, 1.5f);
		// Converts the aim back to world space: x from the vertical line, y from the horizontal
		// line, minus the level offset.
		Vector3 aim = new Vector3(sonar.LineAim_V.position.x, sonar.LineAim_H.position.y, 0f) - map.sonarLevelOffset;
		Assert.True((t.targetPosition - aim).magnitude < 0.01f && aim.x < -10f && aim.y < -30f);
		Assert.Equal(CameraManager.CamStates.FOLLOW_TORPEDO, CameraManager.Instance.currentState);
		Host.Run(0.5f);
		// While the shot runs the sonar map is hidden; the torpedo must end within 0.5 units of
		// the aim inside 15 seconds.
		Assert.False(Harness.Active("SonarMap"));
		Assert.True((End(t, 15) - aim).magnitude < 0.5f);
		// Going back restores the mini map, the buttons and the game camera.
		Harness.Click("Btn_SonarBack");
		Assert.Equal(SonarMapController.SonarStates.MINI_MAP, sonar.sonarState);
		Assert.True(Harness.Active("SonarMap") && Harness.Active("Container-Buttons"));
		Assert.True(Cameras.Instance.cam_Game.enabled);
		Harness.Click("SonarMap");
		// Longer waits before the x tap move the aim right, here past x 30.
		t = SonarShot(sonar, 1.5f, 0.9f);
		Assert.True(t.targetPosition.x > 30f && (End(t, 15) - t.targetPosition).magnitude < 0.5f);
		Harness.NoErrors();
	}

	// Taps to zoom, then to fix x and y after the given waits; returns the torpedo fired.
	static Torpedo SonarShot(SonarMapController sonar, float waitX, float waitY)
	{
		// The mouse is placed before the first tap; the zoom must reach ZoomMax before the timed
		// taps start.
		Host.MousePosition = new Vector3(600f, 400f, 0f);
		Tap();
		Assert.True(RunUntil(() => sonar.sonarState == SonarMapController.SonarStates.IN_ZOOM_MODE, 5));
		Assert.Equal(sonar.ZoomMax, sonar.ZoomCurrent);
		Host.Run(waitX);
		Tap();
		Host.Run(waitY);
		Tap();
		return Object.FindObjectOfType<Torpedo>();
	}

	// Where the torpedo was when it blew up; it must be gone within the given seconds.
	static Vector3 End(Torpedo t, float seconds)
	{
		// Starts with the current position in case the torpedo is destroyed before the first
		// frame.
		Vector3 last = t.transform.position;
		// Unity's null test turns true once the object is destroyed; until then the position is
		// refreshed every frame.
		Assert.True(RunUntil(() => { if (t) last = t.transform.position; return t == null; }, seconds));
		return last;
	}

	[Fact]
	public void FlareHasACooldownAndRisesToTheSurface()
	{
		Player p = Harness.StartMission();
		Harness.Click("Btn_Flares");
		Flare f = Object.FindObjectOfType<Flare>();
		// Launching one flare leaves 9 in stock; the next two clicks fall in the cooldown and
		// launch nothing.
		Assert.Equal(9, p.playerStats.flares);
		Harness.Click("Btn_Flares");
		Harness.Click("Btn_Flares");
		Assert.Single(Object.FindObjectsOfType<Flare>());
		float top = f.transform.position.y;
		// Tracks the highest y the flare reaches until it is destroyed, within 8 seconds; above
		// -0.5 means it reached the surface.
		Assert.True(RunUntil(() => { if (f) top = Mathf.Max(top, f.transform.position.y); return f == null; }, 8));
		Assert.True(top > -0.5f);
		Assert.Empty(Flare.flaresInWater);
		// The button's toggle turns back on when the cooldown ends; the next click spends one more
		// flare, leaving 8.
		Assert.True(RunUntil(() => Harness.Find<UIToggle>("Btn_Flares").value, 6));
		Harness.Click("Btn_Flares");
		Assert.Equal(8, p.playerStats.flares);
		Harness.NoErrors();
	}

	[Fact]
	public void HitsBreakPartsRepairRestoresThreeBrokenPartsEndTheMission()
	{
		Player p = Harness.StartMission();
		// Stops in the enemy's spawn zone first, then waits at 60, close to its patrol, until hits
		// land.
		Place(p, 32f);
		Place(p, 60f);
		Assert.True(RunUntil(() => Parts.Any(x => x.health < 100f), 5));
		// Waits up to a minute for at least one part to break; the alarm and the alert tween then
		// run.
		Assert.True(RunUntil(() => Parts.Any(x => x.isDamaged), 60));
		Assert.True(Harness.Active("Alarm"));
		Assert.True(Object.FindObjectOfType<Alert_Screen>().tween_alpha.enabled);
		Place(p, 30f);
		string[] names = { "Sonar", "Torpedo", "Balast", "Steering" };
		// The names line up with the order of Parts.
		for (int i = 0; i < 4; i++) Repair(names[i], Parts[i]);
		// One frame lets the alarm switch off once nothing is damaged.
		Host.Frame();
		Assert.DoesNotContain(Parts, x => x.isDamaged);
		Assert.False(Harness.Active("Alarm"));

		Place(p, 60f);
		// Back in range, the sub is left to be hit for up to two minutes until it is dying, with
		// three or more parts broken.
		Assert.True(RunUntil(() => p.currentState == Player.PlayerStates.DYING, 120));
		Assert.True(Parts.Count(x => x.isDamaged) >= 3);
		// Health is recorded before 30 repair clicks on the first broken part and one more hit; a
		// dying sub must not change.
		float[] health = Parts.Select(x => x.health).ToArray();
		int broken = Array.FindIndex(Parts, x => x.isDamaged);
		for (int i = 0; i < 30; i++) Harness.Click("Btn_Repair" + names[broken]);
		p.GetHit(50f);
		Assert.Equal(health, Parts.Select(x => x.health).ToArray());
		// The summary's Continue button appears within 15 seconds, with the game over and time
		// frozen.
		Assert.True(RunUntil(() => Harness.Active("Btn_Continue"), 15));
		Assert.Equal(GameStates.GAME_OVER, Game.currentState);
		Assert.Equal(0f, Time.timeScale);
		Harness.NoErrors();
	}

	// Ramming the rock wall costs USA_3's strongest hull health. A damaged sonar hides the map; repaired, it comes back only if its tab is open. A damaged torpedo part blocks the fire button.
	[Fact]
	public void DamagedSonarAndTorpedoPartsDisableTheirTools()
	{
		Player p = Harness.StartMission("USA_3");
		Place(p, -30f);
		Slider("setSpeedX").value = 0f;
		// Four parts at full health total 400, so a sum below 400 means the ram cost some health.
		Assert.True(RunUntil(() => Parts.Sum(x => x.health) < 400f, 5));
		// 0.5 stops the sub before the parts are edited.
		Slider("setSpeedX").value = 0.5f;
		HUD_EngineRoom.ShipPart sonar = Parts[0];
		// Setting health to 30 is enough to mark the sonar damaged and hide the map on the next
		// frame.
		sonar.health = 30f;
		Host.Frame();
		Assert.False(Harness.Active("SonarMap"));
		// The click made while damaged leaves the map hidden even after the repair; the second
		// click brings it back.
		Harness.Click("btnSonar");
		Repair("Sonar", sonar);
		Host.Frame();
		Assert.False(Harness.Active("SonarMap"));
		Harness.Click("btnSonar");
		Assert.True(Harness.Active("SonarMap"));

		// With the torpedo part at 30, two fire clicks launch nothing.
		Parts[1].health = 30f;
		Host.Frame();
		Harness.Click("Btn_Fire");
		Harness.Click("Btn_Fire");
		Assert.Empty(Object.FindObjectsOfType<Torpedo>());
		Harness.NoErrors();
	}
}
