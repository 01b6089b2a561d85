/*
 * Controls one submarine player in both offline play and Photon multiplayer. Awake decides whether
 * this copy is local and caches its components. Start then sets stats from ship parameters, using
 * the mission's ship type when offline or playerModelId (which OnPhotonInstantiate must set first)
 * when online, and colours players by team. Update runs the RESTARTING/ALIVE/DYING/DEAD state
 * machine. GetHit spreads damage over the HUD engine-room parts, and CheckIfDie moves the player
 * to DYING and sends score RPCs. The die coroutine ends in DEAD, which triggers game over offline
 * or an OnRespawn RPC online.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : Photon.MonoBehaviour
{
    /// <summary>
    /// Incremented in Awake and decremented in OnDestroy, so it tracks live Player components.
    /// </summary>
    public static int playerCount = 0;
    /// <summary>
    /// Set in Awake by whichever local player wakes last.
    /// </summary>
    public static Player Instance = null;

    public Stering steering;
    public PlayerStats playerStats;
    public PlayerShooting playerShooting;
    public TextMesh PlayerName;
    /// <summary>
    /// Raw model index from instantiation data slot 1, before the remap in OnPhotonInstantiate;
    /// Start uses it to index shipsParams when online.
    /// </summary>
    private int playerModelId;
    /// <summary>
    /// Drives the switch in Update. GameStart sets it to ALIVE, SetDieState to DYING, and the die
    /// coroutine to DEAD.
    /// </summary>
    public PlayerStates currentState = PlayerStates.ALIVE;
    /// <summary>
    /// Recomputed in Awake: true when there is no PhotonView or when the view is mine.
    /// </summary>
    public bool isLocalPlayer = true;
    [HideInInspector]
    public Transform cachedTransform;

    /// <summary>
    /// Start sets it from ownership, so remote copies start without input; DYING and DEAD clear it,
    /// and RESTARTING sets it again for the owner.
    /// </summary>
    public bool AcceptsInput = true;
    [HideInInspector]
    public bool FiredFirstTorpedo;

    ModelLoader modelLoader;

    [HideInInspector]
    public SonarPointer sonarPointer;

    /// <summary>
    /// Filled only in Start while PhotonNetwork is connected; entries are removed in OnDestroy and
    /// when their owner disconnects.
    /// </summary>
    public static List<Player> players = new List<Player>();
    private List<Player> playerArr = new List<Player>();

    private static string KillCountProperty = "KillCount";
    private static string DeathCountProperty = "DeathCount";
    private static string NoiseColProperty = "NoiseCol";
    /// <summary>
    /// The squared noise radius as an int, read and written through Helper with this PhotonView
    /// under the NoiseCol key, with m_NoiseColPow as the backing value; the online local player
    /// refreshes it every NoiseUpdate seconds.
    /// </summary>
    public int NoiseColPow
    {
        get { return Helper.GetCustomProperty(PhotonView, NoiseColProperty, m_NoiseColPow); }
        set { Helper.SetCustomProperty(PhotonView, NoiseColProperty, ref m_NoiseColPow, value); }
    }
    /// <summary>
    /// KillCount and DeathCount go through Helper in the same way as NoiseColPow; the score RPCs
    /// add to them and then refresh scoreField.
    /// </summary>
    public int KillCount
    {
        get { return Helper.GetCustomProperty(PhotonView, KillCountProperty, m_killCount); }
        set { Helper.SetCustomProperty(PhotonView, KillCountProperty, ref m_killCount, value); }
    }
    public int DeathCount
    {
        get { return Helper.GetCustomProperty(PhotonView, DeathCountProperty, m_deathCount); }
        set { Helper.SetCustomProperty(PhotonView, DeathCountProperty, ref m_deathCount, value); }
    }
    /// <summary>
    /// Keeps DieAnim from starting its coroutine more than once; it is cleared when the coroutine
    /// ends and in RESTARTING.
    /// </summary>
    bool isDieAnimStarted = false;
    /// <summary>
    /// Engine-room parts of the local player: GetHit damages them, CheckIfDie counts the broken
    /// ones, SerializeState sends their health and OnRespawn repairs them.
    /// </summary>
    HUD_EngineRoom.ShipPart[] parts;

    //============================================================
    //  Photon Player
    //============================================================
    public PhotonView PhotonView;

    private float lastSynchronizationTime = 0f;
    private float syncDelay;
    private float syncTime;

    private Vector3 syncStartPosition = Vector3.zero;
    private Vector3 syncEndPosition = Vector3.zero;

    private Quaternion syncEndRotation = Quaternion.identity;

    float noiseUpdateCnt = 0;
    /// <summary>
    /// The refresh period of 0.33 s gives about three noise updates per second.
    /// </summary>
    const float NoiseUpdate = .33f;
    /// <summary>
    /// True while the quaternion y component of the local rotation is negative; Update flips the
    /// name label whenever its sign changes.
    /// </summary>
    bool lastRotZero = false;
    [HideInInspector]
    public PlayerNoise m_PlayerNoise;
    [HideInInspector]
    public bool PlayerWasHit;
    [HideInInspector]
    public bool FirstBlood;

    private int m_NoiseColPow;
    private int m_killCount = 0;
    private int m_deathCount = 0;

    //============================================================

    private float healthFactor = 1f;

    /// <summary>
    /// The last part healths received from the owner, in the order sonar, torpedo, ballast,
    /// steering; SerializeState compares against them to detect a change.
    /// </summary>
    private float health_sonar = 100f;
    private float health_torpedo = 100f;
    private float health_balast = 100f;
    private float health_steering = 100f;


    private PlayerStats_Net m_scoreField;
    /// <summary>
    /// Refreshed after every kill or death change and removed when the owner disconnects; the score
    /// RPCs need it to be set.
    /// </summary>
    public PlayerStats_Net scoreField 
    {
        get {
            return m_scoreField;
        }
        set { m_scoreField = value; }
    }
    [HideInInspector]
    public SndManager SndManager;

    //============================================================

    //Public Flags
    public enum PlayerStates {
        RESTARTING,
        ALIVE,
        DYING,
        DEAD
    };

    /// <summary>
    /// Runs before Start, so ownership and the component references are ready when Start configures
    /// the player.
    /// </summary>
    private void Awake(){
		Enemy.Restart();
		playerCount++;

        syncStartPosition = transform.position;

        //============================================================
        // PHOTON
        //============================================================
        PhotonView = GetComponent<PhotonView>();

        // With no PhotonView the game is offline, so the player counts as local.
        if(PhotonView != null)
        {
            if(PhotonView.isMine)
            {
                this.isLocalPlayer = true;
            }
            else if(!PhotonView.isMine)
            {
                this.isLocalPlayer = false;
            }
        }
        else if(PhotonView == null) 
            this.isLocalPlayer = true;

        if(isLocalPlayer)
            Instance = this;

        steering = GetComponent<Stering>();
        playerStats = GetComponent<PlayerStats> ();
        playerShooting = GetComponent<PlayerShooting> ();
        modelLoader = GetComponent<ModelLoader>();
        sonarPointer = GetComponent<SonarPointer>();
        cachedTransform = transform;
        // Needs a GameObject tagged SndManager that carries a SndManager, or Awake throws.
        SndManager = GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>();
    }

    private void Start(){
		
        // Reset before setup; only the online local player later publishes a real squared radius.
        NoiseColPow = 0;
        // Remote copies never take input; offline (no view) always does.
        AcceptsInput = photonView != null ? photonView.isMine : true;

        // Only the local player holds engine-room parts; remote copies keep parts null here.
        if(isLocalPlayer)
		    parts = HUD_EngineRoom.Instance.shipParts;
		m_PlayerNoise = GetComponentInChildren<PlayerNoise>();
		modelLoader.loadTo = transform;
        // Uses the legacy Unity Network peer type, which is a separate check from the
        // PhotonNetwork.connected branch below.
        modelLoader.MultiplayerMode = Network.peerType != NetworkPeerType.Disconnected;
        Debug.Log(modelLoader.MultiplayerMode+" modelLoader.MultiplayerMode");
        modelLoader.tag = GameTags.Player;
        // In single player the model comes from the mission's ship type; online it is set in
        // OnPhotonInstantiate.
        if (Game_Resources.Instance.currentMission.mode == GameModes.SINGLEPLAYER)
            modelLoader.currentModel = (PrefabsManager.PrefabTypes)Game_Resources.Instance.currentMission.shipType;

		modelLoader.Reload = true;

        // Offline setup. MaxForce is 40% of speed, so a speed of 10 gives a force of 4.
        if(!PhotonNetwork.connected)
            {
                Game_Resources.ShipParams param = Game_Resources.Instance.shipsParams[(int)Game_Resources.Instance.currentMission.shipType];
                playerStats.FirePower = param.TorpedoPower;
                playerStats.TorpedoLifeTime = param.TorpdeoLife;
                steering.MaxSpeed = param.speed;
                steering.MaxForce = param.speed * 0.4f;
                healthFactor = param.healthFactor;

                // An optional scene object tagged PlayerLocalsParams overrides the noise radii;
                // without it PlayerNoise keeps its own values.
                GameObject playerLocalParam = GameObject.FindWithTag("PlayerLocalsParams");

                if(playerLocalParam != null)
                {
                    PlayerLocalParams p = playerLocalParam.GetComponent<PlayerLocalParams>();

                    m_PlayerNoise.MinRadius = p.MinNoise;
                    m_PlayerNoise.MaxRadius = p.MaxNoise;
                }
        }
        else
        {

            // Online setup. Only the owner resets its networked kill and death counters.
            if(isLocalPlayer)
            {
                KillCount = 0;
                DeathCount = 0;
            }

            // Indexed by the raw playerModelId. Fire power is doubled online, so a TorpedoPower of
            // 5 becomes 10.
            Game_Resources.ShipParams param = Game_Resources.Instance.shipsParams[playerModelId];
            playerStats.FirePower = param.TorpedoPower * 2f;
            playerStats.TorpedoLifeTime = param.TorpdeoLife;
            playerStats.TorpedoMaxSpeed = param.TorpdeoMaxSpeed; 
            playerStats.TorpedoRotSpeed = param.TorpdeoRotSpeed; 
            steering.MaxSpeed = param.speed;
            steering.MaxForce = param.speed * 0.4f; 
            healthFactor = param.healthFactor;

            // Applies the ship's repair speed to every local engine-room part.
            if(isLocalPlayer)
            {
                for(int i = 0; i < parts.Length; i++)
                    parts[i].repairSpeed = param.repairSpeed;
            }

            if (isLocalPlayer)
            {
                // Only the owner publishes its noise radius and sets the radii: a fixed minimum of
                // 20 and a maximum from the ship params.
                NoiseColPow = GetNoisRadiusPow();
                m_PlayerNoise.MinRadius = 20;
                m_PlayerNoise.MaxRadius = param.MaxNoise;
            }

            // Remote copies lose their PlayerVision child, which must exist or this throws, and
            // get a hidden red sonar pointer and a red name.
            if(! isLocalPlayer)
            {
                DestroyImmediate(GetComponentInChildren<PlayerVision>().gameObject);
                sonarPointer.ChangeColor(Color.red);
                sonarPointer.visible = false;
                PlayerName.renderer.material.color = Color.red;
                PlayerName.gameObject.SetActive(true);
            }

            // Needs a Scores_net in the scene; it creates this player's score entry.
            GameObject.FindObjectOfType<Scores_net>().CreateScoreField(this);

            // Each new player recolours everyone: teammates of the local player turn green and
            // others red, on the name, the sonar pointer and the score entry, so players who join
            // late are coloured too.
            if(GamemodeManager.Instance.GetCurrentGamemode().GetGamemodeType() == MultiplayerMode.TeamDeathmatch)
            {
                Player cur = null;

                List<Player> players_other = new List<Player>();
                GameObject[] players = GameObject.FindGameObjectsWithTag(GameTags.Player);
                for(int i= 0; i< players.Length; ++i)
                {
                    Player p = players[i].GetComponent<Player>();
                    if(p != null && ! p.isLocalPlayer)
                        players_other.Add(p);

                    // The first local player found among the Player-tagged objects is the one
                    // compared against.
                    if(cur == null && p != null && p.isLocalPlayer)
                        cur = p;
                }

                if(cur != null)
                {
                    cur.sonarPointer.ChangeColor(Color.green);
                    cur.PlayerName.renderer.material.color = cur.sonarPointer.GetColor3();
                    cur.PlayerName.gameObject.SetActive(true);

                    // Reads each player's m_Team directly; a player whose team was never set keeps
                    // the default Sides value.
                    Sides curTeam = cur.Team;
                    foreach(Player p in players_other) 
                    {
                        if(curTeam == p.m_Team)
                        {
                            p.sonarPointer.ChangeColor(Color.green);
                            p.PlayerName.renderer.material.color = p.sonarPointer.GetColor3();
                            p.PlayerName.gameObject.SetActive(true);
                            if(p.m_scoreField != null)
                            {
                                p.m_scoreField.playerName.color = Color.green;
                            }
                        }
                        else
                        {
                            p.sonarPointer.ChangeColor(Color.red);
                            p.PlayerName.renderer.material.color = p.sonarPointer.GetColor3();
                            p.PlayerName.gameObject.SetActive(true);
                            if(p.m_scoreField != null)
                            {
                                p.m_scoreField.playerName.color = Color.red;
                            }
                        }
                    }
                }
            }
        }
		// Subscribes before triggering, so this player's GameStart handler is in place for the
		// trigger.
		GameEvents.GameStart += GameStart;
        Debug.Log("GAME START TRIGGER STATE");
		GameEvents.TriggerGameStart();

        // The starting sign of the rotation is recorded so Update reacts only to later changes of
        // sign.
        if (PhotonNetwork.connected)
        {
            players.Add(this);

            if (gameObject.transform.localRotation.y < 0)
            {
                lastRotZero = true;
            }
            else
            {
                lastRotZero = false;
            }
        }
    }

    private void GameStart()
	{
		currentState = PlayerStates.ALIVE;
        Debug.Log(Game.currentState + " -> GAME STARTED - PLAYER SPAWNED");
	}
		
	private void Update(){		
        // The two checks can't both fire in one frame, because the first leaves y >= 0 and the
        // second needs y < 0.
        if(lastRotZero)
        {
            if(gameObject.transform.localRotation.y >= 0)
            {
                lastRotZero = false;
                RefreshName(true);
            }
        }
        
        if(!lastRotZero)
        {
            if(gameObject.transform.localRotation.y < 0)
            {
                lastRotZero = true;
                RefreshName(false);
            }
        }

        switch(currentState){
		    // Keeps the player frozen but lets the owner give input again; clearing
		    // isDieAnimStarted lets a later death run DieAnim.
		    case PlayerStates.RESTARTING:
			    if(PhotonView != null && PhotonView.isMine)
                    AcceptsInput = true;

                if(steering.enabled)
				    steering.enabled = false;
                if(playerShooting.enabled)
				    playerShooting.enabled = false;
		        
                if (isDieAnimStarted)
			        isDieAnimStarted = false;
			    break;

		    // Re-enables steering and shooting and reports the current height to SetMaxDepth every
		    // frame.
		    case PlayerStates.ALIVE:
                if(!steering.enabled)
                    steering.enabled = true;

                if(!playerShooting.enabled)
				    playerShooting.enabled = true;
			    playerStats.SetMaxDepth(cachedTransform.position.y);
                break;

		    // DieAnim is called every frame while DYING, but its guard starts the coroutine only
		    // once.
		    case PlayerStates.DYING:
                AcceptsInput = false;
			    if(playerShooting.enabled)
				    playerShooting.enabled = false;
			    DieAnim();
			    break;

		    // Offline, game over fires unless the game is already over or in the missions menu.
		    // Online, OnRespawn goes to all clients, and on the owner it returns the state to
		    // ALIVE.
		    case PlayerStates.DEAD:
			    AcceptsInput = false;
			    if(!PhotonNetwork.connected)
			    {
			        if(playerShooting.enabled)
				        playerShooting.enabled = false;

			        if(Game.currentState != GameStates.GAME_OVER)
			        {
				        if(Game.currentState != GameStates.MAIN_MENU_MISSIONS)
				        {
			                GameEvents.TriggerGameOver();
                            Debug.Log("GAME OVER TRIGGER STATE");
				        }
			        }
			    }
			    else
			    {
                    PhotonView.RPC("OnRespawn", PhotonTargets.All);
			    }

			    break;

		    default:break;

        }

        // The counter starts at 0, so the first frame publishes at once. Adding the period keeps
        // the leftover time: with 0.1 s frames it goes 0.23, 0.13, 0.03, -0.07 and then 0.26.
        if(PhotonNetwork.connected)
        {
            if(isLocalPlayer)
            {
                noiseUpdateCnt -= Time.deltaTime;
                if(noiseUpdateCnt <= 0)
                {
                    noiseUpdateCnt += NoiseUpdate;
                    NoiseColPow = GetNoisRadiusPow();
                }
            }
        }
    }

    /// <summary>
    /// Set through SetTeam; OnPhotonInstantiate sets it for remote copies from instantiation data
    /// slot 0.
    /// </summary>
    Sides m_Team;
    public Sides Team
    {
        get{
            return m_Team;
        }
    }
    public void SetTeam(Sides team)
    {
        m_Team = team;
    }
    
    /// <summary>
    /// Moves the camera to RETURN_TO_PLAYER unless it is already returning or behind the player,
    /// pushes the hull down and runs the die coroutine for 8 seconds.
    /// </summary>
    public void DieAnim()
	{
		if(!isDieAnimStarted)
		{
			isDieAnimStarted = true;

            if(CameraManager.Instance.currentState != CameraManager.CamStates.RETURN_TO_PLAYER && CameraManager.Instance.currentState != CameraManager.CamStates.BEHIND_PLAYER)
				CameraManager.Instance.SetCurrentState(CameraManager.CamStates.RETURN_TO_PLAYER);
			
			rigidbody.AddForce(Vector3.down, ForceMode.Impulse);
            StartCoroutine(CorDieAnimation(8));
		}
	}
	/// <summary>
	/// Sets off explosions at random gaps of up to 1.5 s, within 3 units of the hull. These are
	/// spawned locally offline and by RPC on every client online, each adding an explosion force of
	/// 2 with radius 2. After 3 more seconds the state becomes DEAD, so DieAnim's call lasts about
	/// 11 s.
	/// </summary>
	private IEnumerator CorDieAnimation(float time = 4)
    {
		float timer = 0;
		float explodeTime = 0;
		while(timer < time)
		{
			timer += Time.deltaTime;

			// explodeTime starts at 0, so the first frame explodes at once.
			if(timer >= explodeTime)
			{
				explodeTime = timer + Random.value*1.5f;
				Vector3 impulse = Random.insideUnitSphere*3;
				Vector3 explosionPos = cachedTransform.position + impulse;
				
				if(! PhotonNetwork.connected)
				    Instantiate(PrefabsManager.Instance.underwaterExplosion, explosionPos, Quaternion.identity);
                else
                    PhotonView.RPC("CreateExplosion", PhotonTargets.All, explosionPos);

                rigidbody.AddExplosionForce(2f, explosionPos, 2f);
			}
			yield return null;
		}

        Debug.Log("DEAD PLAYER");

		timer = 0;
		while(timer < 3)
		{
			timer += Time.deltaTime;
			yield return null;
		}
		
		currentState = PlayerStates.DEAD;
		isDieAnimStarted = false;
		
		yield return null;
	}

    [RPC]
    private void CreateExplosion(Vector3 position)
    {
        Debug.Log("CreateExplosion on: "+this.name);
        Instantiate(PrefabsManager.Instance.underwaterExplosion, position, Quaternion.identity);
    }

    /// <summary>
    /// Cuts the first part's health to 75%, for example 80 becomes 60; it needs parts, so it is
    /// meant for the local player.
    /// </summary>
    public void DamageTutorial(){
        parts[0].health = parts[0].health*.75f;
    }

    /// <summary>
    /// Sent as an RPC, so it runs on every copy. Dead or dying players ignore it. Every copy plays
    /// the impact sound and sets the hit flags, but only the local ALIVE copy applies damage.
    /// Example: damage 20 with healthFactor 1.5 gives 10, and distFactor 0.25 then leaves 7.5.
    /// </summary>
    [RPC]
    public void GetHit (float damage, float distFactor01 = 0, PhotonMessageInfo info = null)
    {
           if(currentState == PlayerStates.DEAD || currentState == PlayerStates.DYING)
           {
               return;
           }


        this.SndManager.PlayImpactSfx();


       FirstBlood = true;
       PlayerWasHit = true;

        // This also returns in RESTARTING, so the player takes no damage while restarting.
        if(!isLocalPlayer || currentState != PlayerStates.ALIVE) return;

        Debug.Log("GetHit apply on: "+this.name);

        damage *= (2-healthFactor);
        float damageByDist = damage*Mathf.Clamp01(1-distFactor01);

        Debug.Log((1-distFactor01) + " 1-distFactor0");
        Debug.Log(damage + " damage");
        Debug.Log(damageByDist + " damageByDist");

        HUD_EngineRoom.ShipPart[] parts = HUD_EngineRoom.Instance.shipParts;
        // Splits the damage into four random shares that add up to the total.
        float[] f = RandomDivide(damageByDist);

        float rest = 0;
		
        // Share i goes to part i mod the part count. Any amount by which a part falls below zero
        // is kept in f[i] and taken from the parts in array order while some remains.
        for(int i=0; i<f.Length; i++)
		{
			float oldValue = parts[i%parts.Length].health;
			float newValue = parts[i%parts.Length].health - f[i];

            f[i] = newValue< 0 ? -newValue : 0;

            parts[i%parts.Length].health = newValue;

            if(newValue < 0)
            {
                foreach(HUD_EngineRoom.ShipPart p in parts)
                {
                    if(f[i] > 0)
                    {
                        newValue = p.health - f[i];

                        f[i] = newValue< 0 ? -newValue : 0;

                        p.health = newValue;
                    }
                }
            }
		}
        // Online, the sender info is passed on so the kill can be credited.
        if(!PhotonNetwork.connected)
        {
            CheckIfDie();
        }
        else
        {
            CheckIfDie(info);
        }
    }
    
    [RPC]
    void net_SetScoreKills(int value)
    {
        KillCount += value;
        scoreField.Refresh();
    }
    [RPC]
    void net_SetScoreDeath(int value)
    {
        DeathCount += value;
        scoreField.Refresh();
    }
    [RPC]
    void net_SetScore(PhotonPlayer damageDealer, PhotonPlayer killed)
    {
        Debug.Log("killed:-----" + killed.name);
        Debug.Log("killed.ID:-----" + killed.ID);
        Debug.Log("PhotonView.owner.ID " + PhotonView.owner.ID);
        Debug.Log("this.PhotonView.viewID " + this.PhotonView.viewID);

        if(damageDealer != null)
        {
            Debug.Log("damageDealer:-----" + damageDealer.name);
            Debug.Log("damageDealer.ID " + damageDealer.ID);
        }

        if (damageDealer != null && PhotonView.ownerId == damageDealer.ID)
        {
            KillCount += 1;
            scoreField.Refresh();
        }

        if(killed != null && PhotonView.ownerId== killed.ID)
        {
            DeathCount += 1;
            scoreField.Refresh();
        }

    }

    /// <summary>
    /// Death needs more than two damaged parts, so three of four. It returns true even when the
    /// player is already dying.
    /// </summary>
    private bool CheckIfDie ()
    {
        int numbersBroughnsParts = 0;
        foreach(HUD_EngineRoom.ShipPart part in parts) if(part.isDamaged) numbersBroughnsParts++;
        
        if(numbersBroughnsParts >2 )
        {
            Debug.Log("ODPALIC DIE ANIM");
            if(currentState != PlayerStates.DEAD && currentState != PlayerStates.DYING)
            SetDieState();
			return true;
        }

        return false;
    }

    /// <summary>
    /// Like the offline overload, but also sends the death to all clients and, when sender info is
    /// present, credits the sender.
    /// </summary>
    private bool CheckIfDie (PhotonMessageInfo info)
    {
        int numbersBroughnsParts = 0;
        foreach(HUD_EngineRoom.ShipPart part in parts) if(part.isDamaged) numbersBroughnsParts++;

        if(numbersBroughnsParts >2 )
        {
            if(currentState != PlayerStates.DEAD && currentState != PlayerStates.DYING)
            {
                SetDieState();
                if(info != null)
                {
                    PhotonView.RPC("net_SetScore", PhotonTargets.All, null, PhotonView.owner);

                    // The kill is worth +1, or -1 when the sender owns this player.
                    int value = 1;
                    if(info.sender == PhotonView.owner) // zginales sam
                        value = -1;

                    // Credits the first Player owned by the sender; for a kill across teams it
                    // also asks MultiPlayerLogic to refresh the killer team's score.
                    GameObject[] players = GameObject.FindGameObjectsWithTag(GameTags.Player);
                    for(int i=0; i< players.Length; ++i)
                    {
                        Player ply2 = players[i].GetComponent<Player>();
                        if(ply2 != null)
                        {
                            if(ply2.PhotonView.ownerId == info.sender.ID) // zgodny ownerID gracza co zabil - bedzie to ktos z liczenia punktow
                            {
                                ply2.PhotonView.RPC("net_SetScoreKills", PhotonTargets.All, value);
                                if(ply2.Team != Team)
                                {
                                    GameObject.FindGameObjectWithTag(GameTags.MultiPlayerLogic).GetComponent<PhotonView>()
							            .RPC("RefreshScoreField", PhotonTargets.All, (int)ply2.Team);
                                }
                                break;
                            }
                        }
                    }
                }
                else 
                    PhotonView.RPC("net_SetScore", PhotonTargets.All, null, PhotonView.owner);

            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only the owner enters DYING; remote copies follow through the RPCs and OnRespawn.
    /// </summary>
    private void SetDieState()
    {
        if(isLocalPlayer)
        {
            Debug.Log("SetDieState PlayerStates.DYING");
            currentState = PlayerStates.DYING;
        }
    }

    /// <summary>
    /// Each of the first three shares takes 10–50% of what is left and the last takes the
    /// remainder, so 10 might become 3, 2.1, 0.98 and 3.92. Swaps with indices from
    /// NGUITools.RandomRange(0, 3) then mix the order without changing the sum.
    /// </summary>
    private float[] RandomDivide(float splitThisValue = 10, int parts = 4)
    {
        float[] numbers = new float[4];

        float allValueSplit = splitThisValue;
        
        float testSum = 0;

        for(int i=0; i< numbers.Length; i++)
        {
            if(i < numbers.Length-1)
            {
                numbers[i] = Random.Range(0.1f, 0.5f)*allValueSplit;
                allValueSplit -= numbers[i];
            }
            else numbers[i] = allValueSplit;
        }
		
		for(int i=0; i<numbers.Length; i++) {
			int r = NGUITools.RandomRange(0,3);
			float t = numbers[i];
			numbers[i] = numbers[r];
			numbers[r] = t;
		}
        
        return numbers;
    }

    /// <summary>
    /// Undoes the Awake and Start registrations; online, the master client also destroys the
    /// networked object.
    /// </summary>
    private void OnDestroy(){
		playerCount --;
		GameEvents.GameStart -= GameStart;
        if (players.Contains(this))
            players.Remove(this);
        if (PhotonNetwork.connected && PhotonNetwork.isMasterClient && gameObject != null)
            PhotonNetwork.Destroy(gameObject);
	}

    /// <summary>
    /// Counts a kill only while online.
    /// </summary>
    public void OnKilledShip(Player otherPlayer)
    {
        if (PhotonNetwork.connected)
        {
            KillCount += 1;
        }
    }

    /// <summary>
    /// Called from SerializeState when received health changes; it passes no damage dealer.
    /// </summary>
    void OnHealthChanged()
    {
        OnHealthChanged(null);
    }

    public void OnHealthChanged(Player damageDealer)
    {
        if (PhotonView.isMine)
        {
            Debug.Log("OnHealthChanged PhotonView.isMine");
            if (damageDealer != null)
            {
            }
        }
        else
        {
            Debug.Log("mozna tu health bary przeciwnika");
        }
    }

    /// <summary>
    /// Every client moves this player to a spawn point for its Team and turns it toward the point's
    /// look. Only the owner repairs all parts, resets camera and steering and becomes ALIVE. The
    /// spawn point must carry a SpawnPoint_Net.
    /// </summary>
    [RPC]
    void OnRespawn()
    {
        Debug.Log("OnRespawn");
        Transform pos = GamemodeManager.CurrentGamemode.GetSpawnPoint(Team).GetComponent<SpawnPoint_Net>().transform;
        transform.position = pos.transform.position;

        steering.SetLook(pos.GetComponent<SpawnPoint_Net>().look, true);
        if (isLocalPlayer)
        {
            Debug.Log("Repair LocalPlayer");
            foreach (HUD_EngineRoom.ShipPart part in parts) part.RepairMax();
            if (CameraManager.Instance.currentState != CameraManager.CamStates.RETURN_TO_PLAYER && CameraManager.Instance.currentState != CameraManager.CamStates.BEHIND_PLAYER)
                CameraManager.Instance.SetCurrentState(CameraManager.CamStates.RETURN_TO_PLAYER);

            steering.OnRespawn();
            currentState = PlayerStates.ALIVE;
        }
    }

    /// <summary>
    /// The instantiation data holds team in slot 0, model index in slot 1 and name in slot 2. The
    /// owner's copy does not read its team here.
    /// </summary>
    private void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        if(!PhotonView.isMine)
        {
            SetTeam((Sides)(int)PhotonView.instantiationData[0]);
            name = "Player_enemy-" + Team.ToString();
        }

        int nextModel = (int)PhotonView.instantiationData[1];

        // Maps indices 0–11 through a fixed table, for example 1 to 5 and 2 to 3; any other value
        // passes through unchanged.
        if (nextModel == 0)
            nextModel = 0;
        else if (nextModel == 1)
            nextModel = 5;
        else if (nextModel == 2)
            nextModel = 3;
        else if (nextModel == 3)
            nextModel = 8;
        else if (nextModel == 4)
            nextModel = 2;
        else if (nextModel == 5)
            nextModel = 11;
        else if (nextModel == 6)
            nextModel = 1;
        else if (nextModel == 7)
            nextModel = 7;
        else if (nextModel == 8)
            nextModel = 10;
        else if (nextModel == 9)
            nextModel = 9;
        else if (nextModel == 10)
            nextModel = 6;
        else if (nextModel == 11)
            nextModel = 4;
        gameObject.GetComponent<ModelLoader>().currentModel = (PrefabsManager.PrefabTypes)nextModel;

        PlayerName.text = (string)PhotonView.instantiationData[2];
        // Keeps the unmapped index, which Start uses for shipsParams, while ModelLoader receives
        // the mapped one.
        playerModelId = (int)PhotonView.instantiationData[1];

        adjustPlayerName();

        // Needs an object tagged MultiPlayerLogic with a MultiplayerLogic component.
        GameObject.FindGameObjectWithTag(GameTags.MultiPlayerLogic).GetComponent<MultiplayerLogic>().RegisterPly(this);
    }
    /// <summary>
    /// Tries the full name first, then drops one character at a time from the end until it is at
    /// most 10 units wide; at least one character always remains.
    /// </summary>
    private void adjustPlayerName()
    {
        float max_len = 10.0f;
        Bounds bounds = PlayerName.renderer.bounds;
        string s = PlayerName.text;
        for (int i = 0; i < s.Length; i++)
        {
            PlayerName.text = s.Substring(0, s.Length - i);

            if (PlayerName.renderer.bounds.size.x <= max_len)
            {
                return;
            }
        }

    }

    /// <summary>
    /// Photon streams are positional, so the order here (this state, then steering) must match on
    /// writer and reader.
    /// </summary>
    private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        SerializeState(stream, info);
        steering.SerializeState(stream, info);
    }

    /// <summary>
    /// The writer sends four healths in the order the reader unpacks them, so there must be at
    /// least four parts.
    /// </summary>
    private void SerializeState(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            // Fetched lazily because Start fills parts only on the local player.
            if (parts == null)
                parts = HUD_EngineRoom.Instance.shipParts;

            stream.SendNext(parts[0].health);
            stream.SendNext(parts[1].health);
            stream.SendNext(parts[2].health);
            stream.SendNext(parts[3].health);
        }
        else
        {
            float sonar = (float)stream.ReceiveNext();
            float torpedo = (float)stream.ReceiveNext();
            float balast = (float)stream.ReceiveNext();
            float steering = (float)stream.ReceiveNext();



            // OnHealthChanged fires only when at least one value changed since the last packet.
            if (health_sonar != sonar ||
                health_torpedo != torpedo ||
                health_balast != balast ||
                health_steering != steering)
            {
                health_sonar = sonar;
                health_torpedo = torpedo;
                health_balast = balast;
                health_steering = steering;
                OnHealthChanged();
            }
        }
    }

    /// <summary>
    /// Picks the last listed player whose owner matches the leaver or is null. It drops that
    /// player's score entry, list entry and MultiplayerLogic registration; if none matches,
    /// toRemove stays null and the block is skipped.
    /// </summary>
    private void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        Debug.Log("OnPhotonPlayerDisconnected REMOVE Player from List");
        Debug.Log(player);

        Player toRemove = null;

        foreach(Player p in Player.players)
        {
            Debug.Log(p.PhotonView.owner);
            if(p.PhotonView.owner == player || p.PhotonView.owner == null)
                toRemove = p;
        }

        if(players.Contains(toRemove))
        {
            toRemove.scoreField.Remove();
            players.Remove(toRemove);
            GameObject.FindGameObjectWithTag(GameTags.MultiPlayerLogic).GetComponent<MultiplayerLogic>().UnregisterPly(toRemove);
        }

        if (isLocalPlayer)
        {
            Debug.LogError("WYCHOdze");
        }
    }

    public void ChangeModel(PrefabsManager.PrefabTypes nextModel)
    {
		modelLoader.Load(nextModel, this.gameObject.transform, true);
    }

    /// <summary>
    /// Returns the squared collider radius truncated to an int, so 7.5 gives 56, or 0 without noise
    /// or a collider.
    /// </summary>
    private int GetNoisRadiusPow()
    {
        if(m_PlayerNoise == null || m_PlayerNoise.col == null)
            return 0;

        return (int)(m_PlayerNoise.col.radius*m_PlayerNoise.col.radius);
    }

    /// <summary>
    /// A left label turns -90° about Y and anchors middle-left; otherwise it turns +90° and anchors
    /// middle-right.
    /// </summary>
    public void RefreshName(bool left)
    {
        if (PlayerName == null)
        {
            return;
        }
        if (left)
        {
            PlayerName.gameObject.transform.localRotation = Quaternion.AngleAxis(-90, new Vector3(0, 1, 0));
            PlayerName.anchor = TextAnchor.MiddleLeft;
        }
        else
        {
            PlayerName.gameObject.transform.localRotation = Quaternion.AngleAxis(90, new Vector3(0, 1, 0));
            PlayerName.anchor = TextAnchor.MiddleRight;
        }
    }
}
