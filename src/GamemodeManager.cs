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
		MultiplayerMode mode = MultiplayerMode.Deathmatch;
		if (PhotonNetwork.room != null && PhotonNetwork.room.customProperties != null && PhotonNetwork.room.customProperties.ContainsKey("C1"))
			mode = (MultiplayerMode)System.Convert.ToInt32(PhotonNetwork.room.customProperties["C1"]);
		CurrentGamemode = new Gamemode(mode);
	}

	public Gamemode GetCurrentGamemode() {
		return CurrentGamemode;
	}

	void Start () {
		SpawnLocalPlayer();
	}

	void Update () {
		if (roundEnded || !PhotonNetwork.connected || PhotonNetwork.room == null)
			return;

		ExitGames.Client.Photon.Hashtable props = PhotonNetwork.room.customProperties;
		if (props == null || !props.ContainsKey("ST"))
			return;

		if (PhotonNetwork.time - System.Convert.ToDouble(props["ST"]) >= CurrentGamemode.GetRoundTime()) {
			roundEnded = true;
			GameObject.FindGameObjectWithTag(GameTags.MultiPlayerLogic).GetComponent<MultiplayerLogic>().EndLogicLevel();
		}
	}

	private void SpawnLocalPlayer() {
		if (!PhotonNetwork.connected || PhotonNetwork.room == null) {
			Debug.LogError("GamemodeManager: not in a room, no player spawned");
			return;
		}

		Sides team = PickTeam();
		Transform spawn = CurrentGamemode.GetSpawnPoint(team);
		Vector3 pos = spawn != null ? spawn.position : Vector3.zero;
		Quaternion rot = spawn != null ? spawn.rotation : Quaternion.identity;

		int model = Mathf.Clamp(SaveSingleton.Instance.plySubModel, 0, 11);
		string plyName = Game_Resources.PlayerName;
		if (string.IsNullOrEmpty(plyName))
			plyName = SaveSingleton.Instance.plyName;

		GameObject go = PhotonNetwork.Instantiate(playerPrefabName, pos, rot, 0, new object[] { (int)team, model, plyName });
		if (go == null)
			return;

		Player player = go.GetComponent<Player>();
		player.SetTeam(team);
		if (spawn != null)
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
			if (p == null || p.isLocalPlayer)
				continue;
			if (p.Team == Sides.USA)
				usa++;
			else
				zsrr++;
		}
		return zsrr < usa ? Sides.ZSRR : Sides.USA;
	}
}
