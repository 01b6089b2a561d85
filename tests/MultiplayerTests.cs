// Multiplayer connect, rooms and the arena match, through the Photon stand-in's loopback server.
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class MultiplayerTests
{
	// A room another player made: mode, seconds since its round started, team kills.
	static Room AddRoom(string name, MultiplayerMode mode, int players, double startedAgo = 10, int maxPlayers = 8)
	{
		double st = PhotonNetwork.time - startedAgo;
		return PhotonServer.AddRoom(name, players, maxPlayers, new Hashtable { { "C1", (int)mode }, { "STL", st }, { "ST", st }, { "us", 0 }, { "zs", 0 } });
	}

	static void Submit(string name)
	{
		UIInput input = Harness.Find<UIInput>("UserName");
		input.value = name;
		input.Submit();
		Host.Frame(); Host.Frame();
	}

	// Multiplayer, a name, then the lobby.
	static void EnterLobby(string name = "Nemo")
	{
		Harness.NewGame();
		Player.players.Clear(); // subs of an earlier test, killed by Host.Reset without OnDestroy
		Harness.Click("Btn_Multiplayer");
		Submit(name);
	}

	static GameObject[] ListRows() { return GameObject.Find("Grid").GetComponentsInChildren<BrowseObject>().Select(b => b.gameObject).ToArray(); }

	static string Text(GameObject go, string child) { return go.transform.FindChild(child).GetComponent<UILabel>().text; }

	// Another client's submarine as PUN would create it here: owned by that player, with its spawn data.
	static Player Rival(string name, Sides team, int noise)
	{
		PhotonPlayer owner = PhotonServer.AddPlayer(PhotonNetwork.room, name);
		owner.SetCustomProperties(new Hashtable { { "NoiseCol", noise } });
		Host.RegisterResource("SpawnData", new GameObject("SpawnData"));
		PhotonView data = PhotonNetwork.Instantiate("SpawnData", Vector3.zero, Quaternion.identity, 0, new object[] { (int)team, 0, name }).GetComponent<PhotonView>();
		PhotonView view = ((GameObject)Resources.Load("Player_Network")).GetComponent<PhotonView>();
		view.viewID = data.viewID;
		view.ownerId = owner.ID;
		GameObject go = (GameObject)Object.Instantiate(view.gameObject, Vector3.zero, Quaternion.identity);
		view.viewID = view.ownerId = 0;
		go.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo(owner, PhotonNetwork.time, go.GetComponent<PhotonView>()));
		Host.Frame();
		return go.GetComponent<Player>();
	}

	static string Digits(params string[] labels) { return string.Concat(labels.Select(l => Harness.Find<UILabel>(l).text)); }

	static void EnterArena(string button)
	{
		EnterLobby();
		Harness.Click("Btn_NewGame");
		Harness.Click(button);
		Host.Frame(); Host.Frame();
	}

	static PlayerStats_Net[] Rows(string column)
	{
		return GameObject.Find(column).GetComponentsInChildren<PlayerStats_Net>().OrderByDescending(r => r.transform.localPosition.y).ToArray();
	}

	static PhotonMessageInfo From(Player killer, Player target) { return new PhotonMessageInfo(killer.PhotonView.owner, PhotonNetwork.time, target.PhotonView); }

	// Ends the round by the clock: the round length is cut to the time played, then restored.
	static void EndRound()
	{
		float dm = GlobalVariables.DEATH_MATCH_ROUND_TIME, tdm = GlobalVariables.TEAM_DEATH_MATCH_ROUND_TIME;
		try
		{
			GlobalVariables.DEATH_MATCH_ROUND_TIME = GlobalVariables.TEAM_DEATH_MATCH_ROUND_TIME = 0.01f;
			Host.Frame();
		}
		finally { GlobalVariables.DEATH_MATCH_ROUND_TIME = dm; GlobalVariables.TEAM_DEATH_MATCH_ROUND_TIME = tdm; }
	}

	[Fact]
	public void MultiplayerConnectsWithEnteredNameAndListsRooms()
	{
		Harness.NewGame();
		AddRoom("Alpha", MultiplayerMode.Deathmatch, 3);
		Harness.Click("Btn_Multiplayer");
		Assert.True(Harness.Active("NetworkWindow") && Harness.Active("UserName"));
		Host.Run(0.2f);
		Assert.False(PhotonNetwork.connected);
		Submit("Nemo");
		Assert.True(PhotonNetwork.connected && PhotonNetwork.insideLobby);
		Assert.Equal("Nemo", PhotonNetwork.playerName);
		Assert.True(Harness.Active("RoomBrowseMenu") && !Harness.Active("UserName") && !Harness.Active("Label_Waiting"));
		GameObject row = Assert.Single(ListRows());
		Assert.Equal("Alpha", Text(row, "Label_Name"));
		Assert.Equal("3/8", Text(row, "Label_Players"));
		AddRoom("Bravo", MultiplayerMode.TeamDeathmatch, 1);
		Host.Frame(); Host.Frame();
		Assert.Equal(new[] { "Alpha", "Bravo" }, ListRows().Select(r => Text(r, "Label_Name")));
		Harness.Click("Btn_Back_1_Photon");
		Host.Frame();
		Assert.False(PhotonNetwork.connected);
		Assert.True(Harness.Active("StartMenu") && !Harness.Active("NetworkWindow"));
		Harness.Click("Btn_Multiplayer");
		Host.Frame();
		Assert.True(PhotonNetwork.connected && Harness.Active("RoomBrowseMenu"));
		Harness.NoErrors();
	}

	// An empty name keeps the name entry open and does not connect.
	[Fact]
	public void EmptyNameDoesNotConnect()
	{
		Harness.NewGame();
		Harness.Click("Btn_Multiplayer");
		Submit("");
		Host.Run(0.2f);
		Assert.Equal(ConnectionState.Disconnected, PhotonNetwork.connectionState);
		Assert.True(Harness.Active("UserName") && !Harness.Active("RoomBrowseMenu"));
		Harness.NoErrors();
	}

	// A failed connect shows the error; the next try connects. A full room clicked in the list
	// is refused with the error too, and the menu stays.
	[Fact]
	public void FailedConnectOrJoinShowsError()
	{
		Harness.NewGame();
		PhotonServer.FailConnect = true;
		Harness.Click("Btn_Multiplayer");
		Submit("Nemo");
		Assert.False(PhotonNetwork.connected);
		Assert.True(Harness.Active("Label_ErrorConnect") && !Harness.Active("Label_Waiting"));
		PhotonServer.FailConnect = false;
		Harness.Click("Btn_Back_1_Photon");
		AddRoom("Full", MultiplayerMode.Deathmatch, 8);
		Harness.Click("Btn_Multiplayer");
		Host.Frame();
		Assert.True(PhotonNetwork.connected && !Harness.Active("Label_ErrorConnect"));
		UICamera.Notify(Assert.Single(ListRows()), "OnClick", null);
		Host.Frame(); Host.Frame();
		Assert.False(PhotonNetwork.inRoom);
		Assert.True(Harness.Active("Label_ErrorConnect"));
		Assert.Equal(Levels.Menu_Main.ToString(), Application.loadedLevelName);
		Harness.NoErrors();
	}

	[Fact]
	public void TeamDeathmatchJoinsOpenRoomOfItsModeAndLoadsArena()
	{
		EnterLobby();
		AddRoom("DM", MultiplayerMode.Deathmatch, 2);
		AddRoom("TDM", MultiplayerMode.TeamDeathmatch, 5, 100);
		Host.Frame(); Host.Frame();
		Harness.Click("Btn_NewGame");
		Harness.Click("Btn_TeamDeathmatch");
		Host.Frame();
		Assert.Equal("TDM", PhotonNetwork.room.name);
		Assert.Equal(6, PhotonNetwork.room.playerCount);
		Assert.Equal(Levels.Multiplayer_Arena.ToString(), Application.loadedLevelName);
		Assert.Equal(GameModes.MULTIPLAYER, Game_Resources.Instance.currentMission.mode);
		Assert.Equal(MultiplayerMode.TeamDeathmatch, GamemodeManager.CurrentGamemode.GetGamemodeType());
		Harness.NoErrors();
	}

	// Full rooms, rooms past 75% of their round and rooms of the other mode are not joined: a new
	// 8-player room of the mode is created, with the properties the others read.
	[Fact]
	public void DeathmatchCreatesRoomWhenNoneFits()
	{
		EnterLobby();
		AddRoom("Full", MultiplayerMode.Deathmatch, 8);
		AddRoom("Late", MultiplayerMode.Deathmatch, 2, GlobalVariables.DEATH_MATCH_ROUND_TIME * 0.76);
		AddRoom("Team", MultiplayerMode.TeamDeathmatch, 2);
		Host.Frame(); Host.Frame();
		Harness.Click("Btn_NewGame");
		Harness.Click("Btn_Deathmatch");
		Host.Frame();
		Room room = PhotonNetwork.room;
		Assert.StartsWith("DFH_", room.name);
		Assert.Equal(1, room.playerCount);
		Assert.Equal(8, room.maxPlayers);
		Assert.Equal((int)MultiplayerMode.Deathmatch, room.customProperties["C1"]);
		Assert.Equal(0, room.customProperties["us"]);
		Assert.InRange(PhotonNetwork.time - (double)room.customProperties["ST"], 0, 1);
		Assert.Equal(4, PhotonServer.Rooms.Count);
		Assert.Equal(Levels.Multiplayer_Arena.ToString(), Application.loadedLevelName);
		Harness.NoErrors();
	}

	[Fact]
	public void TeamMatchRoundScoresAndSummary()
	{
		EnterArena("Btn_TeamDeathmatch");
		Player me = Player.Instance;
		Assert.Equal(Sides.USA, me.Team);
		Assert.Equal(Scenes.SpawnUSA, me.transform.position);
		Host.Run(1f);
		Assert.Equal("0959", Digits("Timer_M1", "Timer_M2", "Timer_S1", "Timer_S2"));
		Player boris = Rival("Boris", Sides.ZSRR, 400), ivan = Rival("Ivan", Sides.ZSRR, 2000);
		Assert.Equal(Sides.ZSRR, ivan.Team);
		Host.Run(0.6f);
		Assert.True(ivan.sonarPointer.visible);
		Assert.False(boris.sonarPointer.visible);
		boris.PhotonView.owner.SetCustomProperties(new Hashtable { { "NoiseCol", 2000 } });
		Host.Run(0.6f);
		Assert.True(boris.sonarPointer.visible);

		me.GetHit(1000f, 0f, From(ivan, me));
		Host.Run(0.6f);
		Assert.Equal(Player.PlayerStates.DYING, me.currentState);
		Assert.Equal(1, ivan.KillCount);
		Assert.Equal(1, me.DeathCount);
		Assert.Equal("0001", Digits("Score_USA1", "Score_USA2", "Score_ZSRR1", "Score_ZSRR2"));
		Harness.Click("Btn_Stats");
		Assert.Equal(new[] { ivan.scoreField, boris.scoreField }, Rows("RightColumn"));

		int exp = SaveSingleton.Instance.plyExp;
		EndRound();
		Assert.True(Harness.Active("Btn_Summary") && Harness.Active("RightColumn") && !Harness.Active("Btn_Stats"));
		Assert.Equal(exp + 200, SaveSingleton.Instance.plyExp);
		Harness.Click("Btn_Summary");
		Host.Frame();
		Assert.False(PhotonNetwork.connected);
		Assert.Equal(Levels.Menu_Main.ToString(), Application.loadedLevelName);
		Assert.True(Harness.Active("StartMenu"));
		Harness.NoErrors();
	}

	// Deathmatch: an arrow key moves only this sub's slider; a rival of either side shows on sonar only within its noise
	// range; kills re-sort the rows; a killed sub respawns repaired at a spawn point; the round end pays 200 plus 50 per
	// kill, once.
	[Fact]
	public void DeathmatchKillsRespawnAndPay()
	{
		EnterArena("Btn_Deathmatch");
		Player me = Player.Instance, ivan = Rival("Ivan", Sides.USA, 10);
		Assert.False(Harness.Active("TeamHudAnchor"));
		Host.Press(KeyCode.UpArrow); Host.Frame(); Host.Frame();
		Assert.Equal(0.6f, Harness.Find<UISlider>("slider_back_setSpeedY").value, 3);
		Host.Run(0.6f);
		Assert.False(ivan.sonarPointer.visible);
		ivan.PhotonView.owner.SetCustomProperties(new Hashtable { { "NoiseCol", 5000 } });
		Host.Run(0.6f);
		Assert.True(ivan.sonarPointer.visible);
		Harness.Click("Btn_Stats");
		Assert.Equal(new[] { ivan.scoreField, me.scoreField }, Rows("CenterColumn"));
		me.PhotonView.RPC("net_SetScoreKills", PhotonTargets.All, 2);
		Assert.Equal(new[] { me.scoreField, ivan.scoreField }, Rows("CenterColumn"));
		Assert.Equal("2", me.scoreField.kills_value.text);

		me.GetHit(1000f, 0f, From(ivan, me));
		Assert.Equal(Player.PlayerStates.DYING, me.currentState);
		Host.Run(12f);
		Assert.Equal(Player.PlayerStates.ALIVE, me.currentState);
		Assert.All(HUD_EngineRoom.Instance.shipParts, p => Assert.Equal(100f, p.health));
		Assert.Contains(me.transform.position, new[] { Scenes.SpawnUSA, Scenes.SpawnZSRR });
		Assert.Equal("1", me.scoreField.deaths_value.text);

		int exp = SaveSingleton.Instance.plyExp;
		EndRound();
		Assert.True(Harness.Active("Btn_Summary"));
		Object.FindObjectOfType<MultiplayerLogic>().EndLogicLevel();
		Assert.Equal(exp + 300, SaveSingleton.Instance.plyExp);
		Harness.NoErrors();
	}

	// Joining a room mid-round with a rival already in the arena: the sub joins the smaller team at its spawn point;
	// the timer counts the room's round; team scores are the master's room values, which this (non-master) client's
	// report of a kill does not write.
	[Fact]
	public void JoinedRoomBalancesTeamsAndShowsMastersRound()
	{
		EnterLobby();
		AddRoom("TDM", MultiplayerMode.TeamDeathmatch, 3, 300);
		Host.Frame();
		Harness.Click("Btn_NewGame");
		Harness.Click("Btn_TeamDeathmatch");
		Player ivan = Rival("Ivan", Sides.USA, 0), me = Player.Instance;
		Assert.Equal(Sides.ZSRR, me.Team);
		Assert.Equal(Scenes.SpawnZSRR, me.transform.position);
		Assert.Equal(Stering.Look.Left, me.steering.look);
		Host.Run(0.5f);
		Assert.Equal("0459", Digits("Timer_M1", "Timer_M2", "Timer_S1", "Timer_S2"));
		me.GetHit(1000f, 0f, From(ivan, me));
		Host.Run(0.6f);
		Assert.Equal(1, ivan.KillCount);
		Assert.Equal(0, PhotonNetwork.room.customProperties["us"]);
		PhotonNetwork.room.SetCustomProperties(new Hashtable { { "us", 12 }, { "zs", 7 } });
		Host.Run(0.6f);
		Assert.Equal("1207", Digits("Score_USA1", "Score_USA2", "Score_ZSRR1", "Score_ZSRR2"));
		Harness.NoErrors();
	}

	// A rival who leaves loses its row, the others close up, and it is no longer counted.
	[Fact]
	public void LeavingRivalLosesItsRow()
	{
		EnterArena("Btn_Deathmatch");
		Player ivan = Rival("Ivan", Sides.USA, 0), boris = Rival("Boris", Sides.ZSRR, 0);
		PhotonServer.RemovePlayer(PhotonNetwork.room, boris.PhotonView.owner);
		Host.Frame(); Host.Frame();
		Harness.Click("Btn_Stats");
		Assert.Equal(new[] { ivan.scoreField, Player.Instance.scoreField }, Rows("CenterColumn"));
		Assert.Equal(new[] { 0f, -45f }, Rows("CenterColumn").Select(r => r.transform.localPosition.y));
		Assert.Equal("P: 1", Object.FindObjectOfType<MultiplayerLogic>().PlayerLabel.text);
		Harness.NoErrors();
	}

	// A shot in the arena is a networked torpedo carrying the team; the timer hides while it runs; the round's end
	// blows it up and keeps the camera from going back to the sub.
	[Fact]
	public void RoundEndExplodesRunningTorpedo()
	{
		EnterArena("Btn_Deathmatch");
		Host.Run(0.5f);
		Harness.Click("Btn_Fire");
		Torpedo torpedo = Player.Instance.playerShooting.GetCurTorpedo();
		Assert.Equal(new object[] { (int)Sides.USA }, torpedo.GetComponent<PhotonView>().instantiationData);
		Assert.False(Harness.Active("TimeAnchor"));
		EndRound();
		Assert.True(torpedo == null);
		Assert.True(Camera.main.GetComponent<FollowTorpedo>().BlockBackToPlayer);
		Harness.NoErrors();
	}

	// Once the shot's timer is done, the round timer shows again.
	[Fact]
	public void RoundTimerReturnsWhenTorpedoIsGone()
	{
		EnterArena("Btn_Deathmatch");
		Host.Run(0.5f);
		Harness.Click("Btn_Fire");
		Assert.False(Harness.Active("TimeAnchor"));
		Host.Run(Player.Instance.playerStats.TorpedoLifeTime + 1f);
		Assert.True(Player.Instance.playerShooting.GetCurTorpedo() == null);
		Assert.True(Harness.Active("TimeAnchor"));
		Harness.NoErrors();
	}
}
