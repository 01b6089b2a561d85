// What single missions add to the common mission scene: USA_4's fleet, mines and stealth pass, USA_6's escape
// zone and countdown, USA_7's enemy general and teleport. Other levels hold only the common scene.
using UnityEngine;

public static partial class Scenes
{
	public static readonly Vector3 DestroyerPos = new Vector3(100f, 0f, 0f), GunboatPos = new Vector3(170f, 0f, 0f), StealthPassPos = new Vector3(140f, -65f, 0f),
		MineFieldPos = new Vector3(60f, -50f, 0f), BigMinePos = new Vector3(100f, -40f, 0f), ChainPos = new Vector3(100f, -61f, 0f),
		GuardPos = new Vector3(120f, -40f, 0f), EscapeZonePos = new Vector3(180f, -40f, 0f), GeneralPos = new Vector3(150f, -30f, 0f), TeleportPos = new Vector3(10f, -60f, 0f);

	static void MissionLevel(string level)
	{
		if (level == Levels.USA_Scene_4.ToString()) Usa4();
		else if (level == Levels.USA_Scene_6.ToString()) Usa6();
		else if (level == Levels.USA_Scene_7.ToString()) Usa7();
	}

	// Stealth: pass under the fleet unseen (objective 1), then lift the big mine into the destroyer with a torpedo on its chain (2, 3).
	static void Usa4()
	{
		// The fleet wakes first: the player's noise looks it up by tag in its Awake.
		GameObject fleet = Root("ShipManager", "ShipManager");
		roots.Remove(fleet);
		roots.Insert(0, fleet);
		ShipManager manager = fleet.AddComponent<ShipManager>();
		GameObject bomb = Prefab("DeepseaBomb", typeof(SphereCollider), typeof(DeepseaBombController));
		bomb.tag = GameTags.DeepseaMine;
		bomb.GetComponent<SphereCollider>().isTrigger = true;
		bomb.GetComponent<SphereCollider>().radius = 0.5f;
		ShipEnemyController destroyer = Ship(fleet, "Destroyer", DestroyerPos, ShipEnemyController.WEAPON_TYPE.WEAPON_MINE);
		destroyer.bombPrefab = bomb;
		ShipEnemyController gunboat = Ship(fleet, "Gunboat", GunboatPos, ShipEnemyController.WEAPON_TYPE.WEAPON_TORPEDO);
		Rigidbody body = gunboat.gameObject.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		gunboat.launchPoint.localRotation = Quaternion.Euler(90f, 0f, 0f);

		// A mine field on chains (one swinging about its hinge), armed while the player can see it.
		GameObject field = Root("MineField");
		Transform hinge = At(field, "Hinge", new Vector3(-16f, -25f, 0f)).transform;
		for (int i = 0; i < 3; i++) Mine(field, "Mine" + (i + 1), new Vector3(i * 8f - 8f, 0f, 0f)).enabled = false;
		Mine(field, "MineSwinging", new Vector3(-16f, 0f, 0f)).gameObject.AddComponent<MineAnim>().hinge = hinge;
		field.transform.position = MineFieldPos;

		// The big mine under the destroyer; a torpedo on its chain frees it and it rises into the hull.
		GameObject anchor = Root("BigMineAnchor");
		MineController big = Mine(anchor, "BigMine", Vector3.zero);
		anchor.transform.position = BigMinePos;
		GameObject chain = Trigger("MineChain", ChainPos, new Vector3(1f, 36f, 4f));
		USA4KillChain kill = chain.AddComponent<USA4KillChain>();
		kill.BigMine = big;

		GameObject pass = Trigger("StealthPass", StealthPassPos, new Vector3(10f, 30f, 20f));
		USA4Logic logic = pass.AddComponent<USA4Logic>();
		logic.ShipMan = manager;
		logic.FailLogic = RootNamed("Objectives").GetComponent<MissionFailLogic>();
		logic.FailMsg = Message("Msg_Spotted", "You have been spotted. Tap to continue.");
		logic.SintlyPass = Message("Msg_StealthPass", "You slipped past the fleet. Now sink the destroyer.");
		kill.logic = logic;
	}

	// Escape: reach the zone before the countdown ends; no kill (1), few flares (2), escaped (3). The guard wakes before the script.
	static void Usa6()
	{
		EnemySub(GuardPos, GuardPos + Vector3.left * 8f, GuardPos + Vector3.right * 8f).name = "EnemyGuard";
		USA6Logic logic = Trigger("EscapeZone", EscapeZonePos, new Vector3(10f, 80f, 20f)).AddComponent<USA6Logic>();
		logic.TimeESC = 300f;
		logic.FlareLimit = 20;
		logic.FinishMsg = Message("Msg_Escaped", "You escaped. Tap to continue.");
	}

	// Hit the general (1): he is gone after the message and the player is taken to the teleport point.
	static void Usa7()
	{
		GameObject general = EnemySub(GeneralPos, GeneralPos + Vector3.left * 10f, GeneralPos + Vector3.right * 10f);
		general.name = "EnemyGeneral";
		GameObject go = Root("USA7Logic");
		USA7Logic logic = go.AddComponent<USA7Logic>();
		logic.EnemyGeneral = general.GetComponent<Enemy>();
		logic.DemageGeneralMsg = Message("Msg_GeneralHit", "The general's submarine is hit. Tap to continue.");
		logic.Teleport = At(go, "Teleport", TeleportPos).AddComponent<USA7Teleport>();
		logic.Teleport.gameObject.SetActive(false);

		// The teleport reads the player's parent: the submarine sits under an anchor, woken in the player's place.
		GameObject player = RootNamed("Player");
		GameObject holder = Root("PlayerAnchor");
		roots.Remove(holder);
		roots[roots.IndexOf(player)] = holder;
		player.transform.parent = holder.transform;
		player.SetActive(true);
	}

	static ShipEnemyController Ship(GameObject fleet, string name, Vector3 pos, ShipEnemyController.WEAPON_TYPE weapon)
	{
		GameObject go = At(fleet, name, pos, GameTags.EnemyShip);
		go.AddComponent<BoxCollider>().size = new Vector3(12f, 3f, 4f);
		ShipEnemyController ship = go.AddComponent<ShipEnemyController>();
		ship.Weapon = weapon;
		ship.launchPoint = At(go, "LaunchPoint", new Vector3(0f, -3f, 0f)).transform;
		Pointer(go, Color.red);
		return ship;
	}

	static MineController Mine(GameObject parent, string name, Vector3 local)
	{
		GameObject go = At(parent, name, local, GameTags.Mine);
		SphereCollider s = go.AddComponent<SphereCollider>();
		s.isTrigger = true;
		s.radius = 1f;
		// The mine's body and its warning glow; USA4KillChain keeps only the first.
		At(go, "mine", Vector3.zero).AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
		return go.AddComponent<MineController>();
	}

	// A message box of the in-game menu, hidden until its mission script shows it; a click dismisses it.
	static MessageLogic Message(string name, string text)
	{
		GameObject go = At(RootNamed("Menu_WarScene"), name, Vector3.zero);
		go.SetActive(false);
		MessageLogic msg = go.AddComponent<MessageLogic>();
		Label(go, "Label", text);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>().onClick.Add(Call(msg, "ClickMessage"));
		return msg;
	}

	static GameObject At(GameObject parent, string name, Vector3 local, string tag = null)
	{
		GameObject go = Child(parent, name, true, tag);
		go.transform.localPosition = local;
		return go;
	}

	static GameObject RootNamed(string name)
	{
		return roots.Find(r => r.name == name);
	}
}
