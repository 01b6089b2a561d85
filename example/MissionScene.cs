// A mission level (every USA_Scene_n / ZSRR_Scene_n) as the scene holds it: the player's submarine, cameras,
// water level, HUD, in-game menus, objectives, atmosphere, terrain, an enemy behind a spawn trigger, a tutorial message.
// Gameplay sits around the origin along x at z = 0; UI roots sit far above, out of the physics' way.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Gameplay anchors on the x axis: the player at 0, the enemy spawn trigger at 40 and the enemy
	/// at 80, all at depth -5.
	/// </summary>
	public static readonly Vector3 PlayerStart = new Vector3(0f, -5f, 0f), SpawnZone = new Vector3(40f, -5f, 0f), EnemyStart = new Vector3(80f, -5f, 0f);
	/// <summary>
	/// Every Pointer reads this field, so PointerPrefab must set it before any player, enemy or
	/// sense ring is built.
	/// </summary>
	static Transform sonarDot;
	/// <summary>
	/// Set in CameraRig. Hud and SonarMap then add the HUD and sonar cameras to it, so CameraRig
	/// must run before them.
	/// </summary>
	static Cameras cams;

	/// <summary>
	/// Builds the mission scene common to every level, then hands the level name to MissionLevel
	/// for its extras.
	/// </summary>
	static void Mission(string level)
	{
		SoundManager();
		Root("WaterLevel").AddComponent<WaterLevel>();
		PlayerLocalParams local = Root("PlayerLocalParams", "PlayerLocalsParams").AddComponent<PlayerLocalParams>();
		// Flares are allowed, and the player's noise is kept between 40 and 60.
		local.UseFlare = true;
		local.MinNoise = 40f;
		local.MaxNoise = 60f;
		sonarDot = PointerPrefab("SonarDot");
		Camera cam = CameraRig();
		GameObject war = WarMenu(level);
		// The player is built before Hud, which reads its PlayerShooting.
		Player player = PlayerSub(PlayerStart);
		Hud(player, war);
		Atmosphere(cam);

		Root("SocialLogic", "SocialLogic").AddComponent<SocialLogic>();
		GameObject goals = Root("Objectives");
		goals.AddComponent<ObjectivesManager>();
		goals.AddComponent<MissionFailLogic>();
		ObjectivesInfo info = goals.AddComponent<ObjectivesInfo>();
		// Each title starts with the level name, for example "USA_Scene_2: sink the patrol".
		info.Mision1Title = level + ": reach the patrol zone"; info.Mision1Desc = "Sail east to the enemy patrol.";
		info.Mision2Title = level + ": sink the patrol"; info.Mision2Desc = "Torpedo the enemy submarine.";
		info.Mision3Title = level + ": survive"; info.Mision3Desc = "Bring the submarine home.";

		// The sea floor and a rock wall to the west, both "Terrain".
		Solid("Seabed", new Vector3(50f, -85f, 0f), new Vector3(500f, 10f, 40f));
		// The rock wall spans x from -45 to -35 and y from -77 to -3. The seabed has its top at y
		// = -80 and spans x from -200 to 300.
		Solid("RockWall", new Vector3(-40f, -40f, 0f), new Vector3(10f, 74f, 40f));

		// One enemy submarine, hidden until the player sails into the spawn zone (not in USA_6, whose script watches only its guard).
		if (level != Levels.USA_Scene_6.ToString())
			Trigger("EnemySpawnTrigger", SpawnZone, new Vector3(20f, 40f, 20f)).AddComponent<TriggerEnemySpawn>().enemies = new[] { EnemySub(EnemyStart, EnemyStart + Vector3.left * 6f, EnemyStart + Vector3.right * 6f) };

		// A tutorial message deep below the start: it pauses the game until clicked.
		TriggerMessageInfo tip = Trigger("TutorialTrigger", new Vector3(0f, -35f, 0f), new Vector3(10f, 10f, 10f)).AddComponent<TriggerMessageInfo>();
		// Only objects tagged Player set off the tutorial.
		tip.tags = new[] { GameTags.Player };
		tip.Pause = tip.DestroySelf = true;
		// FindChild looks only at direct children of the war menu, where WarMenu placed
		// Msg_Tutorial.
		tip.ToActiveObject = war.transform.FindChild("Msg_Tutorial").GetComponent<MessageLogic>();
		// All four lists share one empty array, so the trigger has nothing extra to switch.
		tip.ActiveOther = tip.DeactiveOther = tip.ActiveAfterClick = tip.DeactiveAfterClick = new GameObject[0];
		// Level extras come after the common scene because they look up the "Objectives" and
		// "Menu_WarScene" roots built here.
		MissionLevel(level);
		// The war menu is moved up only after MissionLevel adds its message boxes under it, and
		// they move with it.
		war.transform.position = new Vector3(0f, 20000f, 0f);
	}

	// ---- gameplay objects ----

	public static Player PlayerSub(Vector3 pos)
	{
		GameObject go = Root("Player", GameTags.Player);
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		// Freezing z keeps the submarine on the z = 0 plane the gameplay uses.
		body.constraints = RigidbodyConstraints.FreezePositionZ;
		go.AddComponent<SphereCollider>().radius = 1f;
		GameObject lights = Child(go, "PointLightAnchor");
		Add<Light>(lights, "PointLight").transform.localPosition = new Vector3(1f, 0f, 0f);
		// The model faces the transform's back (Look.Right turns it to -x), so launchers point backwards.
		Transform launch = Child(go, "TorpedoLaunch").transform;
		// The torpedo launcher sits 2 units behind the pivot, turned 180 degrees.
		launch.localPosition = new Vector3(0f, 0f, -2f);
		launch.localRotation = Quaternion.Euler(0f, 180f, 0f);
		Transform flareLaunch = Child(go, "FlareLaunch").transform;
		// Flares leave 1.5 units above the pivot.
		flareLaunch.localPosition = new Vector3(0f, 1.5f, 0f);
		Stering steer = go.AddComponent<Stering>();
		steer.bubblesLeft = Add<ParticleSystem>(go, "BubblesLeft");
		steer.bubblesDown = Add<ParticleSystem>(go, "BubblesDown");
		steer.waterSplashParticle = Prefab("WaterSplash", typeof(DeleteAfterTime));
		// Each splash instance is deleted 2 seconds after it is made.
		steer.waterSplashParticle.GetComponent<DeleteAfterTime>().liveTime = 2f;
		steer.torpedoLaunch = launch;
		Player player = go.AddComponent<Player>();
		go.AddComponent<PlayerStats>();
		PlayerShooting shooting = go.AddComponent<PlayerShooting>();
		// Shooting and steering share the same launch transform.
		shooting.torpedoLaunch = launch;
		shooting.flareLaunch = flareLaunch;
		go.AddComponent<ModelLoader>();
		Pointer(go, Color.green);
		// The hearing sphere has radius 40 and the vision sphere radius 100, each with its own
		// tag.
		Sense<PlayerNoise>(go, "PlayerNoise", GameTags.PlayerNoise, 40f);
		Sense<PlayerVision>(go, "PlayerVision", GameTags.PlayerVision, 100f);
		// The position is set last, after all children are placed at local offsets.
		go.transform.position = pos;
		return player;
	}

	// An enemy submarine (tag "Enemy") patrolling between waypoints; its hearing sphere has its own kinematic
	// body so that its trigger contacts stay its own and do not reach the patrol's waypoint logic.
	public static GameObject EnemySub(Vector3 pos, params Vector3[] wayPoints)
	{
		GameObject go = Root("EnemySub", GameTags.Enemy);
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezePositionZ;
		go.AddComponent<SphereCollider>().radius = 1.5f;
		FollowWayPoints patrol = go.AddComponent<FollowWayPoints>();
		patrol.MaxSpeed = 1f;
		patrol.MaxForce = 0.5f;
		patrol.wayPoints = new Transform[wayPoints.Length];
		// Each waypoint is its own 2 by 2 by 2 trigger root.
		for (int i = 0; i < wayPoints.Length; i++) patrol.wayPoints[i] = WayPoint(wayPoints[i]);
		go.AddComponent<EnemyStats>();
		EnemyController ctrl = go.AddComponent<EnemyController>();
		ctrl.torpedoLaunch = Child(go, "TorpedoLaunch").transform;
		// Unlike the player's, the enemy launcher sits 2 units in front, with no turn.
		ctrl.torpedoLaunch.localPosition = new Vector3(0f, 0f, 2f);
		go.AddComponent<Enemy>();
		GameObject ears = Child(go, "DetectPlayer");
		ears.AddComponent<Rigidbody>().isKinematic = true;
		ears.AddComponent<SphereCollider>().isTrigger = true;
		ctrl.detectTrigger = ears.AddComponent<DetectPlayerTrigger>();
		Pointer(go, Color.red);
		go.transform.position = pos;
		// The enemy starts facing its first waypoint. For example, pos (80, -5, 0) with waypoint
		// (74, -5, 0) faces -x. With no waypoints it keeps its rotation.
		if (wayPoints.Length > 0) go.transform.rotation = Quaternion.LookRotation(wayPoints[0] - pos);
		return go;
	}

	public static Transform WayPoint(Vector3 pos)
	{
		// A box trigger retagged as WayPoint.
		GameObject wp = Trigger("WayPoint", pos, Vector3.one * 2f);
		wp.tag = GameTags.WayPoint;
		return wp.transform;
	}

	/// <summary>
	/// A root object with a box trigger of the given size, centred at pos.
	/// </summary>
	public static GameObject Trigger(string name, Vector3 pos, Vector3 size)
	{
		GameObject go = Root(name);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		go.transform.position = pos;
		return go;
	}

	static void Solid(string name, Vector3 pos, Vector3 size)
	{
		// Reuses Trigger and then makes the box solid, tagged Terrain.
		GameObject go = Trigger(name, pos, size);
		go.tag = GameTags.Terrain;
		go.GetComponent<BoxCollider>().isTrigger = false;
	}

	// A child trigger sphere with a noise/vision script and its own sonar ring.
	static void Sense<T>(GameObject player, string name, string tag, float radius) where T : MonoBehaviour
	{
		// The child carries the given tag and a trigger sphere, and T is added as its script.
		GameObject go = Child(player, name, true, tag);
		SphereCollider s = go.AddComponent<SphereCollider>();
		s.isTrigger = true;
		s.radius = radius;
		go.AddComponent<T>();
		// The ring pointer is white at 30% alpha, on its own child.
		Pointer(Child(go, name + "Ring"), new Color(1f, 1f, 1f, 0.3f));
	}

	/// <summary>
	/// The sprite prefab is whatever sonarDot holds at call time.
	/// </summary>
	static SonarPointer Pointer(GameObject go, Color color)
	{
		SonarPointer p = go.AddComponent<SonarPointer>();
		p.spritePref = sonarDot;
		p.color = color;
		return p;
	}

	static Transform PointerPrefab(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		// Host.Prefab gets the dot object, and only its transform is kept.
		return Host.Prefab(go).transform;
	}

	// ---- cameras and depth atmosphere ----

	static Camera CameraRig()
	{
		GameObject main = Root("Main Camera", "MainCamera");
		Camera cam = main.AddComponent<Camera>();
		// The water and screen-colour effects each get their own material.
		main.AddComponent<CamWaterEffect>().renderMaterial = new Material();
		main.AddComponent<RenderFx_ScreenColor>().renderMaterial = new Material(Shader.Find("FX/ScreenColor"));
		main.AddComponent<ControlDisplace>();
		// The camera target starts at PlayerStart with LookAtPlayer, and FollowPlayer looks at it.
		GameObject target = Root("CameraTarget");
		target.AddComponent<LookAtPlayer>();
		target.transform.position = PlayerStart;
		main.AddComponent<FollowPlayer>().lookAt = target.transform;
		FollowTorpedo ft = main.AddComponent<FollowTorpedo>();
		ft.start_offset = new Vector3(0f, 0f, -10f);
		ft.end_offset = new Vector3(0f, 2f, -20f);
		FollowEnemy fe = main.AddComponent<FollowEnemy>();
		fe.offset = new Vector3(0f, 2f, -20f);
		// Torpedo and enemy follow start disabled; the camera follows the player first.
		ft.enabled = fe.enabled = false;
		main.AddComponent<CameraManager>();
		// The camera starts 20 units in front of the player start, at (0, -5, -20).
		main.transform.position = PlayerStart + new Vector3(0f, 0f, -20f);
		// The background camera (also MainCamera) draws the water behind; it answers Camera.main while the full sonar has the game camera off.
		Root("Camera-BG", "MainCamera").AddComponent<Camera>().transform.position = main.transform.position;
		// Only the game camera is set here; Hud and SonarMap add the others.
		cams = Root("Cameras").AddComponent<Cameras>();
		cams.cam_Game = cam;
		return cam;
	}

	static void Atmosphere(Camera cam)
	{
		RenderSettings.fogMode = FogMode.Linear;
		// Linear fog from 10 to 50 units.
		RenderSettings.fogStartDistance = 10f;
		RenderSettings.fogEndDistance = 50f;
		GameObject go = Root("Atmosphere");
		Transform up = Child(go, "Up_point").transform, down = Child(go, "Down_point").transform;
		// The depth range runs from the atmosphere root down to 60 units below it.
		down.localPosition = new Vector3(0f, -60f, 0f);
		Light sun = Add<Light>(go, "Directional Light");
		Light glow = Add<Light>(go, "Glow Light");
		LightLevel level = go.AddComponent<LightLevel>();
		level.Up_point = up;
		level.Down_point = down;
		level.sceneLight = sun;
		level.animFog = true;
		level.up_ambient = new Color(0.3f, 0.4f, 0.5f);
		LightsManager lights = go.AddComponent<LightsManager>();
		// The lights are given the camera as target and the up and down points as start and end.
		lights.sharedPoints = new LightsManager.TransformPoints { targetPoint = cam.transform, startPoint = up, endPoint = down };
		// The glow light is set to go from intensity 1 to 0.1, ending deep blue.
		lights.dynamicLights = new[] { new LightsManager.DynamicLight { light = glow, animLight = true, startIntense = 1f, endIntense = 0.1f, endColor = new Color(0.1f, 0.2f, 0.4f) } };
		SceneColors colors = go.AddComponent<SceneColors>();
		colors.DirectionalLight = sun.gameObject;
		colors.animUnderWater = colors.animFog = true;
		colors.underWaterBGParams = new SceneColors.UnderWaterBG { material = new Material(), colorStart = new Color(0.1f, 0.3f, 0.4f), colorEnd = new Color(0f, 0.02f, 0.05f) };
		// The fog end is set to go from 50 to 20, starting at the 50 set above.
		colors.fogParams = new SceneColors.FogParams { fogMode = FogMode.Linear, colorStart = new Color(0.03f, 0.06f, 0.08f), colorEnd = new Color(0.01f, 0.03f, 0.05f), linearEnd_from_to = new Vector2(50f, 20f) };
	}

	// ---- the in-game menu (tag "Menu_WarScene"): pause button and screen, fader, torpedo timer, summary, messages ----

	static GameObject WarMenu(string level)
	{
		GameObject war = Root("Menu_WarScene", "Menu_WarScene");
		PauseScreen pause = war.AddComponent<PauseScreen>();
		// The pause button sits under Btn_Back_options, which the arena hides by that name.
		Button(Child(war, "Btn_Back_options"), "Btn_Pause", Call(pause, "OnPauseClick"));
		pause.pauseScreen = Child(war, "PauseScreen", false);
		Label(pause.pauseScreen, "Label", "PAUSE");
		// Resume calls OnPauseClick too, the same as the pause button.
		Button(pause.pauseScreen, "Btn_Resume", Call(pause, "OnPauseClick"));
		Button(pause.pauseScreen, "Btn_Restart", Call(pause, "RestartLevel"));
		Button(pause.pauseScreen, "Btn_MainMenu", Call(pause, "LoadMainMenu"));
		GameObject fader = Add<UISprite>(war, "Fader").gameObject;
		fader.AddComponent<Fader>();
		// The fader is set to fade from 0 to 0.7 alpha and starts disabled.
		TweenAlpha fade = Tween<TweenAlpha>(fader);
		fade.from = 0f;
		fade.to = 0.7f;

		TorpedoTimer timer = Add<TorpedoTimer>(war, "torpedoLabels");
		Label(timer.gameObject, "Label-timer", "00");
		TweenPosition slide = Tween<TweenPosition>(timer.gameObject);
		// The timer is set to slide in from 100 units up over 0.3 seconds.
		slide.from = new Vector3(0f, 100f, 0f);
		slide.duration = 0.3f;

		GameObject end = Child(war, "EndMission");
		foreach (string s in new[] { "Sprite-mission_accomplished", "Sprite-Medal", "Sprite-badge" }) Add<UISprite>(end, s);
		GameObject stats = Child(end, "Stats");
		foreach (string s in new[] { "Label-time-val", "Label-depth-val", "Label-accuracy-val", "Label-killed-val", "Label-fail", "Label-killed", "Label-accuracy" }) Label(stats, s);
		// The end-mission summary has restart and continue buttons on its own logic.
		EndMissionLogic summary = end.AddComponent<EndMissionLogic>();
		Button(end, "Btn_Restart", Call(summary, "RestartMission"));
		Button(end, "Btn_Continue", Call(summary, "Continue"));

		// The captain's briefing is skipped only in the multiplayer arena.
		if (level != Levels.Multiplayer_Arena.ToString()) Captain(war);
		// Mission finds this tutorial message by its name.
		MessageLogic msg = Add<MessageLogic>(war, "Msg_Tutorial", false);
		Label(msg.gameObject, "Label", "Dive deeper to hide from the enemy sonar. Tap to continue.");
		msg.gameObject.AddComponent<BoxCollider>();
		msg.gameObject.AddComponent<UIButton>().onClick.Add(Call(msg, "ClickMessage"));
		return war;
	}

	// The captain's briefing for the mission (one label per side and mission), gone after a few seconds.
	static void Captain(GameObject war)
	{
		CaptainTalk captain = Add<CaptainTalk>(war, "CaptainTalk");
		Add<UISprite>(captain.gameObject, "Sprite-captain");
		captain.USA_Labels = new GameObject[7];
		captain.ZSRR_Labels = new GameObject[7];
		// For each mission i, it makes labels Talk_USA_(i+1) and Talk_ZSRR_(i+1), all hidden. For
		// example, i = 2 makes Talk_USA_3.
		for (int i = 0; i < 7; i++)
		{
			captain.USA_Labels[i] = Label(captain.gameObject, "Talk_USA_" + (i + 1), "Captain: USA orders " + (i + 1)).gameObject;
			captain.ZSRR_Labels[i] = Label(captain.gameObject, "Talk_ZSRR_" + (i + 1), "Captain: ZSRR orders " + (i + 1)).gameObject;
			captain.USA_Labels[i].SetActive(false);
			captain.ZSRR_Labels[i].SetActive(false);
		}
	}

	// ---- the HUD (tag "Player+HUD"): tabs, fire and flare buttons, speed sliders, engine room, sonar, maps ----

	static void Hud(Player player, GameObject war)
	{
		GameObject root = Root("Player+HUD", "Player+HUD");
		Camera hudCam = Add<Camera>(root, "Camera-HUD");
		hudCam.orthographic = true;
		hudCam.gameObject.AddComponent<UICamera>();
		// This needs cams from CameraRig.
		cams.cam_HUD = hudCam;
		root.AddComponent<SetResolution>();
		HUD_Items items = root.AddComponent<HUD_Items>();
		root.AddComponent<HUD_Tabs_Start>();
		GameObject main = Child(root, "Main-HUD");
		main.AddComponent<UIRoot>();
		main.AddComponent<UIPanel>();
		MainHUDContoller hud = main.AddComponent<MainHUDContoller>();
		items.blockClicks = Child(main, "BlockClicks", false);
		items.blockClicks.AddComponent<BoxCollider>();
		items.container_BG = Child(main, "Container-BG");
		// The time counter starts hidden and reads "5:00".
		Label(Child(items.container_BG, "TimeCounter", false), "Label", "5:00");
		// The player must carry PlayerShooting, as PlayerSub gives it.
		PlayerShooting shooting = player.GetComponent<PlayerShooting>();

		// Fire: the toggle fires on change when ready; its click action opens the torpedo tab.
		GameObject buttons = Child(main, "Container-Buttons");
		// The fire toggle calls OnClickFire on change, and its extra click action opens the
		// torpedo tab.
		items.fireToggle = Toggle(buttons, "Btn_Fire", true, Call(shooting, "OnClickFire"));
		items.fireToggle.gameObject.AddComponent<OnClickAction>().onClick.Add(Call(shooting, "OnClickOpenTab"));
		items.btn_Flares = Add<HUD_BtnFlares>(buttons, "Btn_Flares");
		// With a null name, the flares toggle sits on Btn_Flares itself, and both fields hold it.
		items.flaresToggle = items.btn_Flares.toggle = Toggle(items.btn_Flares.gameObject, null, false, Call(items.btn_Flares, "FireFlare"));
		items.btn_Flares.spriteActive = items.btn_Flares.gameObject.AddComponent<UISprite>();

		GameObject sliders = Child(main, "Container-Sliders");
		items.setSpeedX = Slider(sliders, "slider_back_setSpeedX");
		items.setSpeedY = Slider(sliders, "slider_back_setSpeedY");
		Slider(sliders, "slider_back_curSpeedX");
		Slider(sliders, "slider_back_curSpeedY");
		Label(sliders, "LabelX", "0");
		Label(sliders, "LabelY", "0.0");

		// Tabs: sonar (shown at start), torpedo, objectives, engine room; each toggle shows or hides its tab.
		GameObject tabs = Child(main, "Tabs");
		// The tab toggles are made after all four tabs, since each calls ToggleTab on its own tab.
		items.tabButtons = tabs.AddComponent<HUD_TabButtons>();
		items.sonarTab = Add<HUD_SonarTab>(main, "SonarTab");
		items.torpedoTab = Add<HUD_TorpedoTab>(main, "TorpedoTab");
		// The torpedo tab's sprite sits on the fire button.
		items.torpedoTab.spriteActive = items.fireToggle.gameObject.AddComponent<UISprite>();
		Label(items.torpedoTab.gameObject, "Label-torpedo", "TORPEDO READY");
		items.objectivesTab = Add<HUD_ObjectivesTab>(main, "ObjectivesTab");
		for (int n = 1; n <= 3; n++) Objective(items.objectivesTab.gameObject, n);
		items.engineTab = EngineRoom(main);
		// Only the sonar toggle starts on.
		items.tabButtons.btnSonar = Toggle(tabs, "btnSonar", true, Call(items.sonarTab, "ToggleTab"));
		items.tabButtons.btnTorpedo = Toggle(tabs, "btnTorpedo", false, Call(items.torpedoTab, "ToggleTab"));
		items.tabButtons.btnObjectives = Toggle(tabs, "btnObjectives", false, Call(items.objectivesTab, "ToggleTab"));
		items.tabButtons.btnManage = Toggle(tabs, "btnManage", false, Call(items.engineTab, "ToggleTab"));

		// Alarm button (shows "Alarm" while any part is damaged) and the red alert overlay.
		items.alarm = Add<HUD_BtnAlarmControl>(main, "Btn_Alarm");
		items.alarm.alertGO = Add<UISprite>(items.alarm.gameObject, "Alarm").gameObject;
		Alert_Screen alert = Add<Alert_Screen>(main, "Alert");
		alert.elementsComps = new MonoBehaviour[] { alert.gameObject.AddComponent<UISprite>() };
		alert.tween_alpha = Tween<TweenAlpha>(alert.gameObject);
		alert.tween_alpha.from = 0f;
		alert.tween_alpha.style = UITweener.Style.PingPong;
		// All four engine parts share one alert screen.
		foreach (HUD_EngineRoom.ShipPart part in new[] { items.engineTab.sonarPart, items.engineTab.torpedoPart, items.engineTab.balastPart, items.engineTab.steeringPart }) part.alertScreen = alert;

		SonarMap(main, shooting, war);
		MiniMap(main, player.transform);
		hud.hudTweens = new UITweener[] { Tween<TweenPosition>(buttons), Tween<TweenPosition>(sliders), Tween<TweenPosition>(tabs) };
		// The three HUD groups are each set to tween to y = -300.
		foreach (UITweener t in hud.hudTweens) ((TweenPosition)t).to = new Vector3(0f, -300f, 0f);
		// The HUD root sits at y = 10000.
		root.transform.position = new Vector3(0f, 10000f, 0f);
	}

	static HUD_EngineRoom EngineRoom(GameObject main)
	{
		// Each part gets a sprite with a red ping-pong blink, a health label and a repair button.
		HUD_EngineRoom room = Add<HUD_EngineRoom>(main, "EngineRoom");
		room.gameObject.AddComponent<UIWidget>();
		string[] names = { "Sonar", "Torpedo", "Balast", "Steering" };
		HUD_EngineRoom.ShipPart[] parts = { room.sonarPart, room.torpedoPart, room.balastPart, room.steeringPart };
		for (int i = 0; i < 4; i++)
		{
			parts[i].spritePart = Add<UISprite>(room.gameObject, "Part_" + names[i]).gameObject;
			TweenColor blink = Tween<TweenColor>(parts[i].spritePart);
			blink.to = Color.red;
			blink.style = UITweener.Style.PingPong;
			parts[i].labelHealth = Label(parts[i].spritePart, "Label-health", "100.0");
			// The method name is built from names[i]. For example, i = 1 calls "RepairTorpedo", so
			// a name here must match a method of HUD_EngineRoom.
			Button(room.gameObject, "Btn_Repair" + names[i], Call(room, "Repair" + names[i]));
		}
		return room;
	}

	static void Objective(GameObject tab, int n)
	{
		// Objective n has a star, and an INFO object holding four labels.
		HUD_Objective o = Add<HUD_Objective>(tab, "Objective" + n);
		o.number = n;
		Add<UISprite>(Child(o.gameObject, "Sprite-symbol"), "Sprite-star_on");
		GameObject infoGo = Child(o.gameObject, "INFO");
		foreach (string s in new[] { "Label-inProgress", "Label-Complete", "Label-title", "Label-opis" }) Label(infoGo, s);
	}

	// The sonar container (tag "SonarMap", a click opens the full sonar) with its camera, wave, aim lines and background.
	static void SonarMap(GameObject main, PlayerShooting shooting, GameObject war)
	{
		GameObject map = Button(main, "SonarMap", Call(shooting, "OpenBigSonar")).gameObject;
		// The tag is a plain string here, not one from GameTags.
		map.tag = "SonarMap";
		map.AddComponent<MoverShader>().materials = new[] { new Material() };
		GameObject camGo = Child(map, "Camera-Sonar-Map");
		Camera cam = camGo.AddComponent<Camera>();
		cam.orthographic = true;
		MapFollowShader follow = camGo.AddComponent<MapFollowShader>();
		follow.sonarCamera = cam;
		// The sonar camera works 500 units above the level.
		follow.sonarLevelOffset = new Vector3(0f, 500f, 0f);
		follow.target = Child(camGo, "SonarWave").transform;
		follow.startSonarPos = Child(camGo, "WaveStart").transform;
		follow.endSonarPos = Child(camGo, "WaveEnd").transform;
		SonarMapController ctrl = camGo.AddComponent<SonarMapController>();
		// The sonar controller's dimensions are set to a 30 by 30 rect at (70, 70), with zoom
		// capped at 40.
		ctrl.dimensions = new Rect(70f, 70f, 30f, 30f);
		ctrl.ZoomMax = 40f;
		ctrl.LineAim_V = Add<UISprite>(camGo, "LineAim_V").transform;
		ctrl.LineAim_H = Add<UISprite>(camGo, "LineAim_H").transform;
		ctrl.BG = Add<StretchToCamera>(camGo, "BG").gameObject;
		ctrl.BG.GetComponent<StretchToCamera>().cam = cam;
		// The sonar camera becomes the third one in cams.
		cams.cam_Sonar = cam;
		// Back from the full sonar to the HUD: on the in-game menu, which stays while the HUD and, after a shot, the sonar close.
		Button(war, "Btn_SonarBack", Call(ctrl, "SetHUDSonar"), Call(ctrl, "OpenSonarContainer"));
	}

	// The mini map (dot follows the player) and the big map (stop x, stop y to set a target).
	static void MiniMap(GameObject main, Transform player)
	{
		GameObject level = Root("LevelBounds");
		Transform start = Child(level, "LevelStart").transform, end = Child(level, "LevelEnd").transform;
		// The level bounds run from (-100, -90) to (200, 0), shared by both maps.
		start.position = new Vector3(-100f, -90f, 0f);
		end.position = new Vector3(200f, 0f, 0f);
		MiniMapManager mini = Add<MiniMapManager>(main, "MiniMap");
		BigMapManager big = Add<BigMapManager>(main, "BigMap");
		big.targetMapAt = Child(level, "BigMapTarget").transform;
		// The mini map follows the player, and the big map follows its own target point.
		mini.targetMapAt = player;
		// BigMapManager fits in this MiniMapManager array, so both get the same bounds, dot and
		// texture.
		foreach (MiniMapManager m in new[] { mini, big })
		{
			m.startLevelPos = start;
			m.endLevelPos = end;
			m.targetPointer = Add<UISprite>(m.gameObject, "Dot");
			m.terrainTexture = Add<UITexture>(m.gameObject, "TerrainTexture");
		}
		UIPanel panel = big.gameObject.AddComponent<UIPanel>();
		panel.clipping = UIDrawCall.Clipping.SoftClip;
		// The big map clips softly to a 400 by 300 region.
		panel.baseClipRegion = new Vector4(0f, 0f, 400f, 300f);
		big.horizontalLine = Add<UISprite>(big.gameObject, "LineHorizontal");
		big.verticalLine = Add<UISprite>(big.gameObject, "LineVertical");
		// Each line is anchored on two sides to the big map.
		big.horizontalLine.bottomAnchor.target = big.horizontalLine.topAnchor.target = big.transform;
		big.verticalLine.leftAnchor.target = big.verticalLine.rightAnchor.target = big.transform;
		Button(big.gameObject, "Btn_StopX", Call(big, "OnStopX"));
		Button(big.gameObject, "Btn_StopY", Call(big, "OnStopY"));
	}

	// ---- small UI helpers ----

	static UIToggle Toggle(GameObject parent, string name, bool on, params EventDelegate[] onChange)
	{
		// A null name puts the toggle on the parent itself.
		UIToggle t = name == null ? parent.AddComponent<UIToggle>() : Add<UIToggle>(parent, name);
		t.gameObject.AddComponent<BoxCollider>();
		t.startsActive = on;
		t.onChange.AddRange(onChange);
		return t;
	}

	static UISlider Slider(GameObject parent, string name)
	{
		UISlider s = Add<UISlider>(parent, name);
		// The slider starts halfway.
		s.value = 0.5f;
		return s;
	}

	// A tween as scenes keep it: disabled until played.
	static T Tween<T>(GameObject go) where T : UITweener
	{
		T t = go.AddComponent<T>();
		// The tween is added disabled, so it does not play on its own.
		t.enabled = false;
		return t;
	}
}
