/*
 * Runs a networked arena round. Awake reads the mode from the room's properties, and Start spawns
 * the local player over Photon at a spawn point of the less filled team. After the spawn, every
 * MonoBehaviour that implements IPlayerDependent receives the new player. Each frame, network time
 * is compared with the room's start time to end the round once.
 */
using UnityEngine;

public class GamemodeManager : MonoBehaviour {

	public static GamemodeManager Instance;
	public static Gamemode CurrentGamemode;

	/// <summary>
	/// Resource name of the network player prefab, as PhotonNetwork.Instantiate loads it.
	/// </summary>
	public string playerPrefabName = "Player_Network";

	private bool roundEnded;

	void Awake () {
		Instance = this;
		// The room must exist and hold "C1" as a MultiplayerMode value; otherwise the cast throws.
		CurrentGamemode = new Gamemode((MultiplayerMode)PhotonNetwork.room.customProperties["C1"]);
	}

	public Gamemode GetCurrentGamemode() {
		return CurrentGamemode;
	}

	void Start () {
		SpawnLocalPlayer();
	}

	void Update () {
		// The room is gone once the player leaves for the menu.
		if (roundEnded || PhotonNetwork.room == null)
			return;

		// "ST" must hold a double. For example, a start of 100.0, a network time of 400.0 and a
		// round time of 300 give 300 ≥ 300, so the round ends.
		if (PhotonNetwork.time - (double)PhotonNetwork.room.customProperties["ST"] >= CurrentGamemode.GetRoundTime()) {
			// The flag is set before EndLogicLevel, so the end logic runs only once.
			roundEnded = true;
			GameObject.FindGameObjectWithTag(GameTags.MultiPlayerLogic).GetComponent<MultiplayerLogic>().EndLogicLevel();
		}
	}

	private void SpawnLocalPlayer() {
		Sides team = PickTeam();
		Transform spawn = CurrentGamemode.GetSpawnPoint(team);

		// A saved model outside 0..11 is clamped; for example, 15 becomes 11.
		int model = Mathf.Clamp(SaveSingleton.Instance.plySubModel, 0, 11);
		string plyName = Game_Resources.PlayerName;
		if (string.IsNullOrEmpty(plyName))
			plyName = SaveSingleton.Instance.plyName;

		// The instantiation data carries the team, the model and the name to every client's copy.
		GameObject go = PhotonNetwork.Instantiate(playerPrefabName, spawn.position, spawn.rotation, 0, new object[] { (int)team, model, plyName });

		Player player = go.GetComponent<Player>();
		player.SetTeam(team);
		go.GetComponent<Stering>().look = spawn.GetComponent<SpawnPoint_Net>().look;

		Object[] all = FindObjectsOfType(typeof(MonoBehaviour));
		for (int i = 0; i < all.Length; i++) {
			IPlayerDependent dep = all[i] as IPlayerDependent;
			if (dep != null)
				dep.FillPlayer(player);
		}
	}

	/// <summary>
	/// The team with fewer players already in the arena; USA on a tie.
	/// </summary>
	private Sides PickTeam() {
		int usa = 0;
		int zsrr = 0;
		GameObject[] players = GameObject.FindGameObjectsWithTag(GameTags.Player);
		for (int i = 0; i < players.Length; i++) {
			Player p = players[i].GetComponent<Player>();
			if (p.isLocalPlayer)
				continue;
			if (p.Team == Sides.USA)
				usa++;
			else
				zsrr++;
		}
		// A tie goes to USA; for example, 2 USA players against 1 ZSRR player give ZSRR.
		return zsrr < usa ? Sides.ZSRR : Sides.USA;
	}
}
