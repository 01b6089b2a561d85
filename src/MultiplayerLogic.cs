/*
 * Runs the in-match HUD for Photon multiplayer. It shows the round clock as four digit labels,
 * shows the team kill score, and toggles sonar markers for other players by distance. It also
 * drives the end-of-match summary. The timer and score read shared room properties ("ST", "us",
 * "zs"), which only the master client increments through the RefreshScoreField RPC. Players enter
 * and leave the sonar set through RegisterPly and UnregisterPly, with the local player kept apart.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiplayerLogic : Photon.MonoBehaviour {
	
	
	private const float SonarRefresh = 0.5f;
	/// <summary>
	/// Counts down to the next sonar pass and is refilled by adding SonarRefresh, so leftover time
	/// carries over instead of drifting.
	/// </summary>
	private float sonarRefreshCnt;
	/// <summary>
	/// The player the sonar distances are measured from; it stays null until the local player
	/// registers, and until then no sonar is updated.
	/// </summary>
	private Player playerLocal;
	private bool isDeathMatch;
	
	
	/// <summary>
	/// M1 and M2 are the tens and ones digits of the minutes; S1 and S2 are the same for the
	/// seconds.
	/// </summary>
	public StatsContainer Stats;
	
	public UILabel M1;
	public UILabel M2;
	public UILabel S1;
	public UILabel S2;
	
	[HideInInspector]
	public bool END_MULTI = false;
	
	public GameObject TeamHudAnchor;
	public GameObject TimdeAnchor;

	public GameObject BtnSummary;
	
	public UILabel USA1;
	public UILabel USA2;
	public UILabel ZSRR1;
	public UILabel ZSRR2;
	
	private Torpedo lastLunchTorpedo;
	
	/// <summary>
	/// Holds only remote players; the local player is kept in playerLocal.
	/// </summary>
	private List <Player> playerArr = new List<Player>();
	
	private PhotonView PhotonView;
	private int killsUSA;
	private int killsZSRR;
	
	public UILabel PlayerLabel;

	/// <summary>
	/// The first timer and score refresh comes 0.15 s after start, then one every 0.5 s.
	/// </summary>
	private float step = 0.15f;
	
	/// <summary>
	/// Round length in seconds; Start replaces it with the mode's round time.
	/// </summary>
	private float allRound = 300;
	
	public List<GameObject> ToDeactive=new List<GameObject>();

	private int lastUSAScore = -1;
	private int lastZSRRScore = -1;

	void Awake(){
		sonarRefreshCnt = SonarRefresh;
	}
	
	
	
	void Start () {
		PlayerLabel.gameObject.SetActive(false);
		// Deathmatch hides the team score HUD and puts the clock at y 350; team mode shows it and
		// puts the clock at y 306.
		if (GamemodeManager.Instance.GetCurrentGamemode().GetGamemodeType() == MultiplayerMode.Deathmatch) {
			isDeathMatch = true;
			TeamHudAnchor.SetActive(false);
			allRound = GlobalVariables.DEATH_MATCH_ROUND_TIME;
			TimdeAnchor.transform.localPosition = new Vector3(0,350,0);
			
		} else if (GamemodeManager.Instance.GetCurrentGamemode().GetGamemodeType() == MultiplayerMode.TeamDeathmatch) {
			isDeathMatch = false;
			TeamHudAnchor.SetActive(true);
			allRound = GlobalVariables.TEAM_DEATH_MATCH_ROUND_TIME;
			TimdeAnchor.transform.localPosition = new Vector3(0,306,0);
			
		} else {
			Debug.LogError("ERROR 1001 zly typ gry: "+GamemodeManager.Instance.GetCurrentGamemode().GetGamemodeType());
		}
		
		
		// This first value is replaced on the first Update refresh once the room has an "ST"
		// property.
		refreshTime(false, allRound-(float)PhotonNetwork.time);
		
		GameObject.FindGameObjectWithTag("SocialLogic").GetComponent<SocialLogic>().ReportMultiAchv();
		
		
		
		M1.text = S2.text = S1.text = M2.text = "0";

	}
	
	
	void Update(){
		if(!PhotonNetwork.connected)
			return;
		
		step -= Time.deltaTime;
		if(step<=0){
			step += 0.5f;
			
			// After the match ends the clock shows 00:00. Otherwise the remaining time is the
			// round length minus the time since the room's "ST" value: with a 300 s round and 70 s
			// elapsed it shows 03:50.
			if(END_MULTI)
				refreshTime(true,0);
			else if(PhotonNetwork.room.customProperties != null && PhotonNetwork.room.customProperties.ContainsKey("ST") ){
				refreshTime(false, allRound-(float)(PhotonNetwork.time - (double)PhotonNetwork.room.customProperties["ST"]) );
			}
			
			refreshLocalScore();
		}
		
		
		sonarRefreshCnt -= Time.deltaTime;
		if (sonarRefreshCnt <= 0){
			sonarRefreshCnt += SonarRefresh;
			
			// A marker shows when the squared distance is no more than NoiseColPow, so a
			// NoiseColPow of 100 means within 10 units. In team mode, teammates are skipped here
			// and keep whatever state CheckPlayerSonar gave them.
			if(isDeathMatch && playerLocal != null) {
						foreach(Player ply in playerArr){
							if(ply == null)continue;
							ply.sonarPointer.SonarEnable( (playerLocal.sonarPointer.transform.position - ply.sonarPointer.transform.position).sqrMagnitude <= ply.NoiseColPow);
						}
			}else if(!isDeathMatch && playerLocal != null){
						foreach(Player ply in playerArr){
							if(ply == null)continue;
							if(ply.Team == playerLocal.Team)continue;
							ply.sonarPointer.SonarEnable((playerLocal.sonarPointer.transform.position - ply.sonarPointer.transform.position).sqrMagnitude <= ply.NoiseColPow);
						}
			}
		}
		
		
		
		
		PlayerLabel.text = "P: "+playerArr.Count;
	}
	
	/// <summary>
	/// The END_MULTI guard makes the whole sequence run once. It also stops the score RPC and
	/// freezes the clock at zero.
	/// </summary>
	public void EndLogicLevel(){
		if(END_MULTI)return;
		
		END_MULTI = true;
		
		
		
		MainHUDContoller.Instance.TweenUPDownAllHUD(true,0.2f);
		Stats.Show(true);
		BtnSummary.SetActive(true);
		
		foreach (GameObject go in ToDeactive){
			go.SetActive(false);
		}
		
		GameObject[] playerAll = GameObject.FindGameObjectsWithTag(GameTags.Player);
		for (int i =0; i < playerAll.Length; i ++){
			Player pl =  playerAll[i].GetComponent<Player>();
			if(pl != null && pl.isLocalPlayer){
				// The local player earns 200 experience plus 50 per kill, so 3 kills add 350, and
				// the total is saved at once.
				SaveSingleton.Instance.plyExp += 200 + pl.KillCount*50;
				SaveSingleton.Instance.save();
				break;
			}
		}

		if (lastLunchTorpedo != null) {
			lastLunchTorpedo.ExplodeForce();
		}
		
		// Keeps the camera from going back to the player after the forced torpedo explosion.
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<FollowTorpedo>().BlockBackToPlayer = true;
	}
	
	
	/// <summary>
	/// Plays the click sound, leaves the Photon session, sets the state to the main menu and loads
	/// the menu scene.
	/// </summary>
	public void SummaryContinue(){

		GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>().PlayClickBtnSfx();

		MultiplayerConnector.Instance.Disconnect();
		Game.SetState(GameStates.MAIN_MENU_START);
		LevelsLoader.LoadLevel(Levels.Menu_Main);
	}
	
	public void RegisterPly(Player ply){
		if(ply.isLocalPlayer){
			playerLocal = ply;
			return;
		}
		
		// A duplicate is logged but still added, so that player appears twice in the list and in
		// the "P:" count.
		if(playerArr.Contains(ply))
			Debug.LogError("Error 2001 player juz istnieje");
			
		playerArr.Add(ply);
			
	}
	
	public void UnregisterPly(Player ply){
		if(ply.isLocalPlayer)return;
		
		if(!playerArr.Contains(ply))
			Debug.LogError("Error 2002 brak playerArr do usuniecia");
		
		// List.Remove takes out only the first match, so a twice-registered player keeps one
		// entry.
		playerArr.Remove(ply);
	}
	
	/// <summary>
	/// Sets one player's marker straight away. In team mode a teammate is always shown, and an
	/// opponent is shown by the same distance test as Update.
	/// </summary>
	public void CheckPlayerSonar(Player ply){
		if(isDeathMatch && playerLocal != null) {
				ply.sonarPointer.SonarEnable( (playerLocal.sonarPointer.transform.position - ply.sonarPointer.transform.position).sqrMagnitude <= ply.NoiseColPow);
		}else if(!isDeathMatch && playerLocal != null){
				if(ply.Team == playerLocal.Team){
					ply.sonarPointer.SonarEnable(true);
				}else{
					ply.sonarPointer.SonarEnable( (playerLocal.sonarPointer.transform.position - ply.sonarPointer.transform.position).sqrMagnitude <= ply.NoiseColPow);
				}
		}	
	}
	
	#region timer
	
	/// <summary>
	/// All four digits are reset to "0" first, so one-digit values get a leading zero. Minutes
	/// include whole hours, so 185 s becomes minutes "3" and seconds "5", shown as 03:05. When the
	/// minutes have three or more digits, only the first two are shown.
	/// </summary>
	private void refreshTime(bool endGame,float t){
		
		if(endGame){
			 M1.text = S2.text = S1.text =  M2.text = "0";
		}else{
			M1.text = S2.text = S1.text = M2.text = "0";
			
			System.TimeSpan time= System.TimeSpan.FromSeconds(t);
	
			string minutes = ((time.Hours*60)+time.Minutes).ToString(); 
			if(minutes.Length == 1){ M2.text = minutes;
			}else { M1.text = minutes[0].ToString(); M2.text = minutes[1].ToString();}
			
			
			
			string second = time.Seconds.ToString(); 
			if(second.Length == 1){ S2.text = second;
			}else{ S1.text = second[0].ToString(); S2.text = second[1].ToString();}
	   	}
	}
	#endregion
	
	/// <summary>
	/// While a torpedo is in flight the clock, and in team mode the score HUD, are hidden, and they
	/// come back when lunch is false. The torpedo is kept so that EndLogicLevel can explode it.
	/// </summary>
	public void LunchTorpedo(Torpedo torpedo,bool lunch){
		lastLunchTorpedo = torpedo;
		if(!isDeathMatch){
			TeamHudAnchor.SetActive(!lunch);
		}
		
		TimdeAnchor.SetActive(!lunch);
	}
	
	/// <summary>
	/// Reads the team kills from the room properties each refresh. A score of 7 shows as 0 and 7,
	/// and 12 as 1 and 2; only the first two digits of larger scores are shown.
	/// </summary>
	private void refreshLocalScore(){
		if(isDeathMatch)return;
		
		killsUSA = (int)PhotonNetwork.room.customProperties["us"];
		killsZSRR = (int)PhotonNetwork.room.customProperties["zs"];
		
		string score;
		USA1.text = USA2.text = "0";
			score = killsUSA.ToString();
				if(score.Length>1){
					USA1.text = score[0].ToString();
					USA2.text = score[1].ToString();
				}else{
					USA2.text = score ;
				}
		
		
		
		ZSRR1.text = ZSRR2.text = "0";
			score = killsZSRR.ToString();
				if(score.Length>1){
					ZSRR1.text = score[0].ToString();
					ZSRR2.text = score[1].ToString();
				}else{
					ZSRR2.text = score;
				}
				
	}
	
	
	
	
	[RPC]
	public void RefreshScoreField(int sidePlayer){
		
			if(END_MULTI)return;
		
			if(!PhotonNetwork.connected)return;
		
			if(!PhotonNetwork.isMasterClient)return;
			
			Debug.LogError("2  RefreshScoreField:   "+ sidePlayer);
			
			Sides player = (Sides) sidePlayer;
			ExitGames.Client.Photon.Hashtable customProperties = PhotonNetwork.room.customProperties;
		
		    if(player == Sides.USA){
			   customProperties["us"] = (int)PhotonNetwork.room.customProperties["us"] +1;
		   }else if(player == Sides.ZSRR){
			   customProperties["zs"] = (int)PhotonNetwork.room.customProperties["zs"] +1;
		   }
			
			PhotonNetwork.room.SetCustomProperties(customProperties);
	}
	
	
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){
	}
	
	void OnGUI(){
	}
}
