// Menu_Main as the scene holds it: the persistent managers, the menu screens and what the menu scripts look for.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// ShipTypes of USA missions 1..7, then ZSRR missions 1..7.
	static readonly int[] missionShips = { 0, 5, 11, 8, 10, 9, 9, 3, 2, 1, 7, 4, 6, 6 };

	/// <summary>
	/// Builds the whole main menu scene. The managers and the sound manager come first, then the UI
	/// root with its camera and background. The five screens come next, then their contents. The
	/// network window is last, once the start screen it returns to exists.
	/// </summary>
	static void Menu()
	{
		// The "noads" product is added only while the product list is empty, so running this again
		// does not add a second entry.
		if (UM_InAppPurchaseManager.InAppProducts.Count == 0)
			UM_InAppPurchaseManager.InAppProducts.Add(new UM_InAppProduct { id = "noads", LocalizedPrice = "0.99" });
		Managers();
		SoundManager();
		Root("SocialLogic", "SocialLogic").AddComponent<SocialLogic>();
		Root("MultiplayerConnector", "MultiplayerConnector").AddComponent<MultiplayerConnector>();
		// The FPS label is built only when no FPSDisplayScript is found, so at most one is added
		// by this method.
		if (UnityEngine.Object.FindObjectOfType<FPSDisplayScript>() == null)
		{
			GameObject fps = Root("FPS");
			fps.AddComponent<UIPanel>();
			UILabel fpsLabel = Label(fps, "Label_FPS");
			// The FPSDisplayScript sits on the label's own object and is handed that same label to
			// write into.
			fpsLabel.gameObject.AddComponent<FPSDisplayScript>().FPSLabel = fpsLabel;
		}

		GameObject ui = Root("UI Root");
		ui.AddComponent<UIRoot>();
		MenuManager menu = ui.AddComponent<MenuManager>();
		// An orthographic UI camera with size 1, which also drives the background scaling below.
		Camera cam = Add<Camera>(ui, "Camera");
		cam.orthographic = true;
		cam.orthographicSize = 1f;
		cam.gameObject.AddComponent<UICamera>();
		GameObject bg = Child(ui, "BG");
		bg.AddComponent<GUITexture>();
		bg.AddComponent<StretchTexture>();
		// BGLogic gets the menu camera and a one-element list holding BG_Image as the object it
		// scales.
		BGLogic bgLogic = bg.AddComponent<BGLogic>();
		bgLogic.camera = cam;
		bgLogic.ToScale = new[] { Add<UITexture>(bg, "BG_Image").gameObject };

		GameObject start = Child(ui, "StartMenu", false), missions = Child(ui, "MissionsMenu", false);
		GameObject options = Child(ui, "OptionsMenu", false), net = Child(ui, "NetworkWindow", false);
		GameObject credits = Child(ui, "Credits", false);
		// The order of this array does not matter: MenuSetup only filters it by identity.
		GameObject[] screens = { start, missions, options, net, credits };
		menu.startMenu = start; menu.missionsMenu = missions; menu.optionsMenu = options; menu.networkWindow = net;
		// Each setup shows one screen and hides the other four. For example, Setup_Missions gets
		// activate = {missions} and deactivate = {start, options, net, credits}.
		menu.setups = new[] { MenuSetup(ui, "Setup_Start", start, screens), MenuSetup(ui, "Setup_Missions", missions, screens) };
		// Of the two setups only Setup_Start stays enabled as built; Setup_Missions is left
		// disabled.
		menu.setups[1].enabled = false;

		// Start menu: navigation, social, trophy, remove ads, the quit window.
		StartMenuLogic startLogic = start.AddComponent<StartMenuLogic>();
		// The quit window is a child of the start screen; its Yes and No buttons call Quit and
		// Close on the same ExitLogic that startLogic keeps.
		ExitLogic exit = Add<ExitLogic>(start, "ExitWindow", false);
		Button(exit.gameObject, "Btn_ExitYes", Call(exit, "Quit"));
		Button(exit.gameObject, "Btn_ExitNo", Call(exit, "Close"));
		startLogic.ExitWindow = exit;
		// Each NavButton shows its target screen and hides the start screen. The multiplayer one
		// also carries BtnMultiplayerLogic.
		NavButton(start, "Btn_Missions", "MISSIONS", missions);
		NavButton(start, "Btn_Options", "OPTIONS", options);
		NavButton(start, "Btn_Multiplayer", "MULTIPLAYER", net).AddComponent<BtnMultiplayerLogic>();
		Button(start, "Btn_Facebook", Call(startLogic, "FacebookLunch"));
		Button(start, "Btn_Twitter", Call(startLogic, "TwitterLunch"));
		Button(start, "Btn_Trophy", Call(startLogic, "TrophyObiad"));
		// The remove-ads button object is kept on StartMenuLogic so that logic can reach it later.
		startLogic.NoAdsButton = Button(start, "Btn_RemoveAds", Call(startLogic, "RemoveAdsObiad")).gameObject;
		Button(start, "Btn_Exit", Call(startLogic, "ShowExitWindow"));

		// Missions menu: 14 icons opening the popup over it.
		GameObject missionsBack = BackButton(missions, "Btn_Back", start, missions);
		GameObject popup = MissionPopup(missions, menu, missionsBack);
		// Index i covers both sides: 0..6 are USA missions 1..7 and 7..13 are ZSRR missions 1..7.
		// For example, i = 9 gives icon "ZSRR_3", side (Sides)1, missionNumber 3, level
		// (Levels)11.
		for (int i = 0; i < 14; i++)
		{
			GameObject icon = Button(missions, (i < 7 ? "USA_" : "ZSRR_") + (i % 7 + 1)).gameObject;
			Label(icon, "Label", (i % 7 + 1).ToString());
			ClickMissionLogic click = icon.AddComponent<ClickMissionLogic>();
			click.missionScreenElements = popup.GetComponent<MissionScreenElements>();
			click.side = (Sides)(i / 7);
			click.missionNumber = i % 7 + 1;
			// The levels are taken as Levels values 2 through 15 in icon order, so the enum must
			// keep that run contiguous.
			click.level = (Levels)(i + 2);
			// A click opens the shared popup and hides only the missions back button, not the
			// missions screen under it.
			ClickShow(icon, popup, missionsBack);
		}

		// Options: sound and water toggles, restore purchases, a slider, credits.
		OptionsLogic opt = options.AddComponent<OptionsLogic>();
		Label(options, "Label", "OPTIONS").gameObject.AddComponent<UILocalize>().key = "OPTIONS";
		// The sound on/off buttons share toggle group 1 and the water effect on/off buttons share
		// group 2. NGUI keeps at most one toggle per group checked.
		opt.BtnOn = ToggleButton(options, "Btn_SoundOn", 1, Call(opt, "ClickOn"));
		opt.BtnOff = ToggleButton(options, "Btn_SoundOff", 1, Call(opt, "ClickOff"));
		opt.BtnWaterOn = ToggleButton(options, "Btn_WaterOn", 2, Call(opt, "EffectOn"));
		opt.BtnWaterOff = ToggleButton(options, "Btn_WaterOff", 2, Call(opt, "EffectOff"));
		Button(options, "Btn_Restore", Call(opt, "RestoreInApp"));
		UISlider slider = Add<UISlider>(options, "Slider_Sensitivity");
		slider.gameObject.AddComponent<BoxCollider>();
		// DoubleTap is handed the slider it belongs to; the box collider lets the slider object
		// take input.
		slider.gameObject.AddComponent<DoubleTap>().slider = slider;
		LabelSliderShowValues values = slider.gameObject.AddComponent<LabelSliderShowValues>();
		values.label = Label(slider.gameObject, "Label_Value");
		// Every slider change calls ShowIntegers, which writes into Label_Value.
		slider.onChange.Add(Call(values, "ShowIntegers"));
		BarBeh bar = Add<BarBeh>(options, "Bar_Sensitivity");
		bar.bar = bar.gameObject.AddComponent<UISprite>();
		bar.name = Label(bar.gameObject, "Label", "Sensitivity");
		// NGUI reads slider.value when the delegate fires, so Refresh gets the current value on
		// each change, not the one from build time.
		slider.onChange.Add(new EventDelegate(bar, "Refresh") { parameters = new[] { new EventDelegate.Parameter(slider, "value") } });
		// A null key means no label is made for the credits button.
		NavButton(options, "Btn_Credits", null, credits);
		BackButton(options, "Btn_Back", start, options);

		UIScrollView view = Add<UIScrollView>(credits, "CreditsView");
		view.gameObject.AddComponent<UIPanel>();
		Label(view.gameObject, "Label_Credits", "Design, code and art: the team");
		ScrollCreditsAnim scroll = Add<ScrollCreditsAnim>(credits, "CreditsArea");
		scroll.gameObject.AddComponent<BoxCollider>();
		scroll.dragScroll = scroll.gameObject.AddComponent<UIDragScrollView>();
		// The scroll view is shared by the drag component and the credits animation, and its
		// object is also their container.
		scroll.dragScroll.scrollView = scroll.scrollView = view;
		scroll.container = view.gameObject;
		BackButton(credits, "Btn_Back", options, credits);

		// This comes last because the network window's back button returns to the start screen
		// built above.
		NetworkWindow(net, menu, start);
	}

	// ---- Multiplayer: the network window MenuManager and MultiplayerConnector drive ----
	static void NetworkWindow(GameObject net, MenuManager menu, GameObject start)
	{
		// Submitting the user name calls SubmitName on MenuManager, which also keeps the input
		// object.
		UIInput input = Add<UIInput>(net, "UserName", false);
		input.label = Label(input.gameObject, "Label");
		input.onSubmit.Add(Call(menu, "SubmitName"));
		menu.userName = input.gameObject;
		menu.btn_HostGame = Button(net, "Btn_HostGame", Call(menu, "OpenMultitypesMenu")).gameObject;
		// This button is made without a click action here. Its click is added below, once gameList
		// exists to be the target.
		menu.btn_RefreshHosts = Button(net, "Btn_RefreshHosts").gameObject;
		menu.waiting = Label(net, "Label_Waiting", "Connecting...");
		// The waiting and error labels start hidden; MenuManager keeps both labels.
		menu.waiting.gameObject.SetActive(false);
		menu.errorConnect = Label(net, "Label_ErrorConnect", "Cannot connect");
		menu.errorConnect.gameObject.SetActive(false);

		menu.roomBrowseMenu = Child(net, "RoomBrowseMenu", false);
		Button(menu.roomBrowseMenu, "Btn_NewGame", Call(menu, "OpenMultitypesMenu"));
		GameObject list = Child(menu.roomBrowseMenu, "GamesList", false);
		UIScrollView view = Add<UIScrollView>(list, "Scroll");
		view.gameObject.AddComponent<UIPanel>();
		menu.gameList = list.AddComponent<GamesList>();
		menu.gameList.scrollView = view;
		menu.gameList.grid = Add<UIGrid>(view.gameObject, "Grid");
		// The room row template: BrowseObject and Network_Game are both handed the same two
		// labels.
		GameObject row = new GameObject("GameRow");
		row.SetActive(false);
		row.AddComponent<UISprite>().height = 80;
		row.AddComponent<BoxCollider>();
		BrowseObject browse = row.AddComponent<BrowseObject>();
		Network_Game legacy = row.AddComponent<Network_Game>();
		legacy.nameLabel = browse.nameLabel = Label(row, "Label_Name");
		legacy.playersLabel = browse.playersLabel = Label(row, "Label_Players");
		// The row goes through SealPrefab, and the result becomes the list's element prefab.
		menu.gameList.prefabElement = SealPrefab(row);
		// Only now does Refresh get its click, aimed at RefreshPhotonList on the list built just
		// above.
		menu.btn_RefreshHosts.GetComponent<UIButton>().onClick.Add(Call(menu.gameList, "RefreshPhotonList"));

		menu.roomMultitypesMenu = Child(net, "RoomMultitypesMenu", false);
		// Deathmatch and team deathmatch both call methods on this MultiplayerChoseMenu.
		MultiplayerChoseMenu chose = menu.roomMultitypesMenu.AddComponent<MultiplayerChoseMenu>();
		Button(menu.roomMultitypesMenu, "Btn_Deathmatch", Call(chose, "ClickDeathMatch"));
		Button(menu.roomMultitypesMenu, "Btn_TeamDeathmatch", Call(chose, "ClickTeamDeathMatch"));

		// The back button returns to the start screen, hiding the network window, and also carries
		// BtnDisconnectLogic.
		BackButton(net, "Btn_Back_1_Photon", start, net).AddComponent<BtnDisconnectLogic>();
	}

	// The popup: per-side titles, descriptions and objectives, the ship model, its stats, medal and stars, Play.
	static GameObject MissionPopup(GameObject missions, MenuManager menu, GameObject missionsBack)
	{
		GameObject popup = Child(missions, "MissionPopup", false);
		menu.missionPopupWindow = popup;
		MissionScreenElements elements = popup.AddComponent<MissionScreenElements>();
		string[] kinds = { "Titles", "Descriptions", "Objectives" }, prefixes = { "Title_", "description_", "objectives_" };
		GameObject[] c = new GameObject[6];
		// k runs over six containers: even k is USA, odd k is ZSRR, and k / 2 picks the kind. For
		// example, k = 3 makes "ZSRR_Descriptions" holding labels description_1..description_7.
		for (int k = 0; k < 6; k++)
		{
			string side = k % 2 == 0 ? "USA" : "ZSRR";
			c[k] = Child(popup, side + "_" + kinds[k / 2]);
			for (int i = 1; i <= 7; i++) Label(c[k], prefixes[k / 2] + i, side + " mission " + i + " " + kinds[k / 2].ToLower());
		}
		// The array order USA, ZSRR per kind matches the loop's k order, so c[0..5] map as listed.
		elements.containers = new MissionScreenElements.Containers { USA_Titles = c[0], ZSRR_Titles = c[1], USA_Descriptions = c[2], ZSRR_Descriptions = c[3], USA_Objectives = c[4], ZSRR_Objectives = c[5] };
		elements.USA = new MissionScreenElements.NationElements { szarfa = Add<UISprite>(popup, "Szarfa_USA").gameObject };
		elements.ZSRR = new MissionScreenElements.NationElements { szarfa = Add<UISprite>(popup, "Szarfa_ZSRR").gameObject };

		// The model loader puts ship models under the SpinWithMouse holder and destroys the
		// previous one first.
		ModelLoader loader = popup.AddComponent<ModelLoader>();
		loader.loadTo = Add<SpinWithMouse>(popup, "ModelHolder").transform;
		loader.destroyPrevious = true;
		loader.tag = ""; // left blank in the inspector

		GameObject stats = Child(popup, "ShipStats");
		Label(stats, "Label-name");
		// Each path names a container and a label inside it. For example,
		// "Speed-labels/Label-max-speed-val" makes child Speed-labels holding label
		// Label-max-speed-val.
		foreach (string path in new[] { "Speed-labels/Label-max-speed-val", "Health-labels/Label-health-val", "Fire-labels/Label-fire-val", "Torpedo-Angular-labels/Label-Torpedo-Angular-val", "Torpedo-life-labels/Label-Torpedo-life-val" })
			Label(Child(stats, path.Split('/')[0]), path.Split('/')[1]);
		stats.AddComponent<FillLabelsParams>();
		Add<UISprite>(popup, "Medal").gameObject.AddComponent<ShowMedal>();
		// Three star objects, each with ShowObjectiveMark numbered 1, 2 and 3.
		for (int i = 1; i <= 3; i++)
		{
			GameObject star = Child(popup, "Star_" + i);
			Add<UISprite>(star, "Sprite-star");
			star.AddComponent<ShowObjectiveMark>().numObjective = i;
		}
		Label(Button(popup, "Btn_Play", Call(menu, "OnClickPlayMission")).gameObject, "Label", "PLAY").gameObject.AddComponent<UILocalize>().key = "PLAY";
		// Closing the popup shows the missions back button again, hides the popup, and also calls
		// CloseMissionWindow.
		BackButton(popup, "Btn_ClosePopup", missionsBack, popup, Call(menu, "CloseMissionWindow"));
		return popup;
	}

	// The persistent managers: missions and ship data, settings, prefabs, localization.
	static void Managers()
	{
		Game_Resources res = Root("Game_Resources").AddComponent<Game_Resources>();
		// Entries 0..6 of missionShips fill USA_Missions[0..6] and 7..13 fill ZSRR_Missions[0..6].
		// For example, i = 8 sets ZSRR_Missions[1] to (ShipTypes)2.
		for (int i = 0; i < 14; i++)
		{
			Game_Resources.Mission m = new Game_Resources.Mission { shipType = (ShipTypes)missionShips[i] };
			if (i < 7) res.USA_Missions[i] = m; else res.ZSRR_Missions[i - 7] = m;
		}
		// Twelve ship parameter sets that rise linearly with i. For example, i = 4 gives speed 4,
		// healthFactor 1.2, MaxNoise 70 and TorpedoPower 28; repair and torpedo life and speed are
		// the same for all.
		for (int i = 0; i < 12; i++)
			res.shipsParams[i] = new Game_Resources.ShipParams { speed = 3f + i * 0.25f, healthFactor = 1f + i * 0.05f, MaxNoise = 50 + i * 5, repairSpeed = 10f, TorpedoPower = 20f + i * 2f, TorpdeoLife = 5f, TorpdeoMaxSpeed = 4f, TorpdeoRotSpeed = 2f };
		Root("GameSettings").AddComponent<GameSettings>();

		PrefabsManager prefabs = Root("PrefabsManager").AddComponent<PrefabsManager>();
		prefabs.shipModels = new PrefabsManager.ShipModels();
		// Each ShipTypes name, lowercased, must match a public field of ShipModels. Otherwise
		// GetField returns null and SetValue throws.
		foreach (string ship in Enum.GetNames(typeof(ShipTypes)))
			typeof(PrefabsManager.ShipModels).GetField(ship.ToLower()).SetValue(prefabs.shipModels, Prefab(ship));
		// The explosion must exist before the torpedo template below, which takes it as
		// ExplosionParticle.
		prefabs.underwaterExplosion = Prefab("UnderwaterExplosion", typeof(DeleteAfterTime));
		prefabs.underwaterExplosion.GetComponent<DeleteAfterTime>().liveTime = 3f;
		prefabs.sonarPoint = Prefab("SonarPoint");
		// The torpedo template is kinematic without gravity, with a trigger sphere, so it moves
		// only under its script. It has no engine particles.
		GameObject torpedo = new GameObject("Torpedo");
		torpedo.SetActive(false);
		torpedo.tag = GameTags.Torpedo;
		Rigidbody body = torpedo.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		torpedo.AddComponent<SphereCollider>().isTrigger = true;
		Torpedo t = torpedo.AddComponent<Torpedo>();
		t.ExplosionParticle = prefabs.underwaterExplosion;
		t.engineParticles = new ParticleSystem[0];
		prefabs.torpedo = SealPrefab(torpedo);
		GameObject flare = new GameObject("Flare");
		flare.SetActive(false);
		flare.tag = GameTags.Flare;
		flare.AddComponent<SphereCollider>().isTrigger = true;
		Flare f = flare.AddComponent<Flare>();
		// The flare gets a constant upward force of one unit on y.
		f.forceConst = new Vector3(0f, 1f, 0f);
		f.rotParticles = Add<ParticleSystem>(flare, "Particles");
		f.bubblesFront = Child(flare, "BubblesFront").transform;
		prefabs.flare = SealPrefab(flare);

		// Localization is read from Localization.csv next to the application; File.ReadAllText
		// throws if the file is missing.
		Root("LocalizationManager").AddComponent<LocalizationManager>().languagesFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Localization.csv")));
	}

	// The sound manager every scene holds (tag "SndManager"): SfxAnchor for one-shots, looping bubble music, blank clips.
	static SndManager SoundManager()
	{
		GameObject go = Root("SndManager", "SndManager");
		Child(go, "SfxAnchor");
		AudioSource music = Add<AudioSource>(go, "MusicBubble");
		music.playOnAwake = false;
		music.loop = true;
		music.clip = new AudioClip("bubbles", 30f);
		SndManager snd = go.AddComponent<SndManager>();
		snd.musicBubble = music;
		// Every public AudioClip field of SndManager gets its own new clip named after the field,
		// so none is left null.
		foreach (FieldInfo field in typeof(SndManager).GetFields())
			if (field.FieldType == typeof(AudioClip)) field.SetValue(snd, new AudioClip(field.Name, 0.5f));
		return snd;
	}

	/// <summary>
	/// deactivate is every screen except show. If show is not in screens, all of them are
	/// deactivated.
	/// </summary>
	static SetActiveOnEnable MenuSetup(GameObject ui, string name, GameObject show, GameObject[] screens)
	{
		SetActiveOnEnable s = Add<SetActiveOnEnable>(ui, name);
		s.activate = new[] { show };
		s.deactivate = Array.FindAll(screens, g => g != show);
		return s;
	}

	/// <summary>
	/// Adds a click component that activates one object and deactivates another.
	/// </summary>
	static ClickSetActive ClickShow(GameObject go, GameObject show, GameObject hide)
	{
		ClickSetActive c = go.AddComponent<ClickSetActive>();
		c.activate = new[] { show };
		c.deactivate = new[] { hide };
		return c;
	}

	// A button that opens another screen in place of its own, with an optional localized label.
	static GameObject NavButton(GameObject screen, string name, string key, GameObject to, params EventDelegate[] onClick)
	{
		GameObject b = Button(screen, name, onClick).gameObject;
		if (key != null) Label(b, "Label", key).gameObject.AddComponent<UILocalize>().key = key;
		ClickShow(b, to, screen);
		return b;
	}

	// A back button: its click (or Escape, through BackLogic) shows one object and hides another.
	static GameObject BackButton(GameObject parent, string name, GameObject show, GameObject hide, params EventDelegate[] onClick)
	{
		GameObject b = Button(parent, name, onClick).gameObject;
		ClickShow(b, show, hide);
		b.AddComponent<BackLogic>();
		return b;
	}

	/// <summary>
	/// The toggle sits on the button's own object and joins the given group.
	/// </summary>
	static UIToggle ToggleButton(GameObject parent, string name, int group, EventDelegate onClick)
	{
		UIToggle t = Button(parent, name, onClick).gameObject.AddComponent<UIToggle>();
		t.group = group;
		return t;
	}
}
