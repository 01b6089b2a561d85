// Multiplayer_Arena as the scene holds it: the mission scene's cameras, in-game menu and HUD, a spawn point per team,
// the gamemode manager, the multiplayer HUD (round timer, team scores, summary button) with the scoreboard, and the
// network prefabs PhotonNetwork.Instantiate loads ("Player_Network", "Torpeda-Z_Network").
using UnityEngine;

public static partial class Scenes
{
	public static readonly Vector3 SpawnUSA = new Vector3(-30f, -20f, 0f), SpawnZSRR = new Vector3(30f, -20f, 0f);

	static void Arena()
	{
		SoundManager();
		Root("SocialLogic", "SocialLogic").AddComponent<SocialLogic>();
		Root("WaterLevel").AddComponent<WaterLevel>();
		sonarDot = PointerPrefab("SonarDot");
		Camera cam = CameraRig();
		GameObject war = WarMenu(Levels.Multiplayer_Arena.ToString());
		Hud(NetworkPrefabs(), war);
		// The fire toggle fires for the local network player, which hooks itself up (PlayerShooting), not for the asset.
		roots.Find(r => r.name == "Player+HUD").GetComponent<HUD_Items>().fireToggle.onChange.Clear();
		Atmosphere(cam);
		Solid("Seabed", new Vector3(0f, -85f, 0f), new Vector3(300f, 10f, 40f));
		SpawnPoint(Sides.USA, SpawnUSA, Stering.Look.Right);
		SpawnPoint(Sides.ZSRR, SpawnZSRR, Stering.Look.Left);
		Root("GamemodeManager").AddComponent<GamemodeManager>().playerPrefabName = "Player_Network";
		MultiplayerHud(war);
	}

	static void SpawnPoint(Sides team, Vector3 pos, Stering.Look look)
	{
		SpawnPoint_Net sp = Root("SpawnPoint_" + team).AddComponent<SpawnPoint_Net>();
		sp.team = team;
		sp.look = look;
		sp.transform.position = pos;
	}

	// The mission submarine with a PhotonView and its floating name, and a networked torpedo; returns the player asset.
	static Player NetworkPrefabs()
	{
		Player player = PlayerSub(Vector3.zero);
		GameObject go = player.gameObject;
		roots.Remove(go);
		go.AddComponent<PhotonView>();
		player.PlayerName = Add<TextMesh>(go, "PlayerName", false);
		player.PlayerName.gameObject.AddComponent<MeshRenderer>();
		player.PlayerName.transform.localPosition = new Vector3(0f, 3f, 0f);
		Host.RegisterResource("Player_Network", go);
		go.SetActive(true);

		GameObject t = new GameObject("Torpeda-Z_Network");
		t.SetActive(false);
		t.tag = GameTags.Torpedo;
		Rigidbody body = t.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		t.AddComponent<SphereCollider>().isTrigger = true;
		t.AddComponent<PhotonView>();
		Torpedo torpedo = t.AddComponent<Torpedo>();
		torpedo.ExplosionParticle = PrefabsManager.Instance.underwaterExplosion;
		torpedo.engineParticles = new ParticleSystem[0];
		Host.RegisterResource("Torpeda-Z_Network", t);
		t.SetActive(true);
		return player;
	}

	// MultiplayerLogic (tag "MultiPlayerLogic", with the PhotonView its score RPC goes through): timer digits, team
	// score digits, player count, the summary button; the scoreboard (StatsContainer, Scores_net rows, StatsMenu).
	static void MultiplayerHud(GameObject war)
	{
		GameObject root = Root("MultiplayerHUD", GameTags.MultiPlayerLogic);
		root.AddComponent<PhotonView>();
		MultiplayerLogic logic = root.AddComponent<MultiplayerLogic>();
		logic.TimdeAnchor = Child(root, "TimeAnchor");
		logic.M1 = Label(logic.TimdeAnchor, "Timer_M1", "0");
		logic.M2 = Label(logic.TimdeAnchor, "Timer_M2", "0");
		logic.S1 = Label(logic.TimdeAnchor, "Timer_S1", "0");
		logic.S2 = Label(logic.TimdeAnchor, "Timer_S2", "0");
		logic.TeamHudAnchor = Child(root, "TeamHudAnchor");
		logic.USA1 = Label(logic.TeamHudAnchor, "Score_USA1", "0");
		logic.USA2 = Label(logic.TeamHudAnchor, "Score_USA2", "0");
		logic.ZSRR1 = Label(logic.TeamHudAnchor, "Score_ZSRR1", "0");
		logic.ZSRR2 = Label(logic.TeamHudAnchor, "Score_ZSRR2", "0");
		logic.PlayerLabel = Label(root, "PlayerLabel");

		GameObject board = Child(root, "Scoreboard");
		StatsContainer stats = board.AddComponent<StatsContainer>();
		stats.camera = board.AddComponent<Camera>();
		stats.camera.orthographic = true;
		stats.CenterColumn = Child(board, "CenterColumn").transform;
		stats.LeftColumn = Child(board, "LeftColumn").transform;
		stats.RightColumn = Child(board, "RightColumn").transform;
		logic.Stats = stats;
		Scores_net scores = root.AddComponent<Scores_net>();
		scores.Container = stats;
		GameObject row = new GameObject("ScoreRow");
		row.SetActive(false);
		UISprite bg = row.AddComponent<UISprite>();
		bg.width = 200;
		bg.height = 40;
		PlayerStats_Net fields = row.AddComponent<PlayerStats_Net>();
		fields.playerName = Label(row, "playerName");
		fields.kills_value = Label(row, "kills_value", "0");
		fields.deaths_value = Label(row, "deaths_value", "0");
		scores.scoreFieldPrefab = SealPrefab(row);
		root.AddComponent<Scorekeeper>();
		StatsMenu menu = root.AddComponent<StatsMenu>();
		menu.Container = stats;

		GameObject btnStats = Button(root, "Btn_Stats", Call(menu, "OpenCloseStats")).gameObject;
		logic.BtnSummary = Button(root, "Btn_Summary", Call(logic, "SummaryContinue")).gameObject;
		Label(logic.BtnSummary, "Label", "CONTINUE");
		logic.BtnSummary.SetActive(false);
		logic.ToDeactive.Add(btnStats);
		logic.ToDeactive.Add(war.transform.FindChild("Btn_Back_options").gameObject);
		root.transform.position = new Vector3(0f, 12000f, 0f);
	}
}
