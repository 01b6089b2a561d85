/*
 * Runs a stealth mission in which the player must reach this trigger without firing a torpedo or
 * being detected, then destroy the mine-carrying ship. Start caches the first Player-tagged object
 * that has a Player component and the first ship armed with mines, and hooks the destroyer's kill
 * event and the fail message's click. Until the trigger is reached, Update checks for detection
 * every frame; on failure it freezes time and shows the fail message, whose click reports the
 * failure. Killing the destroyer, directly or through the mine, collects objectives and ends the
 * game.
 */
using UnityEngine;

public class USA4Logic : MonoBehaviour {

    public ShipManager ShipMan;
    public MessageLogic FailMsg;
    public MissionFailLogic FailLogic;
    private string TxtFailSintly = "You have been spotted";

    private ShipEnemyController destroyer;
    private bool firstTask = true;
    private bool fail = false, detected = false;
    private Player player;

    public MessageLogic SintlyPass;

	// Use this for initialization
	void Start () {
        EndMissionLogic.Instance.DeactiveSummaryTrigger();
        var players = GameObject.FindGameObjectsWithTag( GameTags.Player );
        foreach ( var p in players )
        {
            Player pl = p.GetComponent<Player>();
            if ( pl != null )
            {
                player = pl;
                break;
            }
        }
     
        foreach ( ShipEnemyController s in ShipMan.ShipsArr )
        {
            if ( s.Weapon == ShipEnemyController.WEAPON_TYPE.WEAPON_MINE )
            {
                destroyer = s;
                s.KillShip += KillNotifyDestroyer;
                break;
            }
        }

        FailMsg.ClickMsq += notifyFailSintly;
	}
	
	// Update is called once per frame
	void Update () {
        if ( firstTask && !fail )
        {
            // Set to false once an attacking enemy is found, so the ship scan cannot reset
            // detected back to false.
            bool checkShips = true;
            foreach ( Enemy e in Enemy.enemiesAtCurrentLevel )
            {
                if ( e.enemyController.currentState == EnemyController.EnemyStates.ATTACK )
                {
                    detected = true;
                    checkShips = false;
                    break;
                }
                // With an empty enemy list, detected keeps its value from the previous frame.
                detected = false;
            }
            if ( checkShips && ShipMan != null )
            {
                foreach ( ShipEnemyController s in ShipMan.ShipsArr )
                {
                    if ( s.PlayerDetected )
                    {
                        detected = true;
                        break;
                    }
                    detected = false;
                }
            }
            // Firing any torpedo fails the mission just as detection does, and setting fail stops
            // later checks.
            if ( player.FiredFirstTorpedo || detected )
            {
                fail = true;
                Time.timeScale = 0;
                FailMsg.gameObject.SetActive( true );
            }
        }
	}


   
    void notifyFailSintly( )
    {
        FailLogic.ExternalFail( TxtFailSintly );
    }

    void OnTriggerEnter( Collider other )
    {
        if ( firstTask )
        {
            if ( other.CompareTag( GameTags.Player ) )
            {
                // Clearing firstTask ends the detection checks in Update and blocks a second
                // entry.
                firstTask = false;
                ObjectivesManager.Instance.Collect( 1 );
                SintlyPass.gameObject.SetActive( true );
                Time.timeScale = 0.0f;
            }
        }
    }

    void KillNotifyDestroyer(  )
    { 
        ObjectivesManager.Instance.Collect( 3 );

        GameEvents.TriggerGameOver();
    }

    public void KillDestroyerByMine()
    {
        // destroyer stays null if no ship carries a mine weapon, and then the mine's explosion has
        // no effect here.
        if ( destroyer != null )
        {
            destroyer.ForceKill();
            ObjectivesManager.Instance.Collect( 2 );
            ObjectivesManager.Instance.Collect( 3 );
            GameEvents.TriggerGameOver();
        }
        
        
    }
}
