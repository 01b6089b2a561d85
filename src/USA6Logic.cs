/*
 * Runs a timed escape mission that shows an m:ss countdown in the HUD and triggers game over when
 * the time runs out. Start finds the HUD label, subscribes to the kill event of each enemy present
 * at that moment and records the player's flare count. Reaching this trigger freezes time and
 * shows the finish message. Its click awards objectives for sparing all enemies, staying within
 * the flare limit and finishing.
 */
using UnityEngine;
using System;

public class USA6Logic : MonoBehaviour {

    public MessageLogic FinishMsg;

    public float TimeESC = 300;
    public int FlareLimit = 20;
    private bool enemyAnyKilled = false;
    /// <summary>
    /// Compared with the current count when the finish message is clicked, this gives the number of
    /// flares used.
    /// </summary>
    private float flaresAtBegin;
    private Player player;

    private UILabel timeLabe;
    private float refresh;
    private bool finishTrigger = false;
    // LooseLogic
    private bool loose;
	// Use this for initialization
	void Start () {
        var timeEsc = GameObject.FindGameObjectWithTag( "Player+HUD" ).transform.FindChild( "Main-HUD" ).transform.FindChild( "Container-BG" ).FindChild( "TimeCounter" ).gameObject;
        timeLabe = timeEsc.transform.GetChild( 0 ).GetComponent<UILabel>();
        timeEsc.SetActive( true );
        foreach ( Enemy e in Enemy.enemiesAtCurrentLevel )
        {
            e.transform.GetComponent<EnemyStats>().KillEnemy += enemyKilledNotify;
        }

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

        flaresAtBegin = player.GetComponent<PlayerStats>().flares;
        FinishMsg.ClickMsq += NotifyFinishClick;
	}
	
	// Update is called once per frame
	void Update () {
        TimeESC -= Time.deltaTime;
        // refresh limits label updates to about two per second, and because it starts at 0, the
        // label also updates on the first frame.
        refresh -= Time.deltaTime;
        if ( refresh <= 0 )
        {
            refresh += 0.5f;
            // For example, TimeESC 125.3 gives 2 minutes and 5 seconds, which the padded branch
            // writes as 2:05.
            TimeSpan t = TimeSpan.FromSeconds( TimeESC );
            timeLabe.text = t.Minutes.ToString() + ":" + t.Seconds.ToString();
            if ( t.Seconds < 10 )
            {
                timeLabe.text = t.Minutes.ToString() + ":0" + t.Seconds.ToString();
            }
        }
        
        // loose makes game over trigger only once, even though TimeESC keeps decreasing.
        if ( !loose && TimeESC <= 0)
        {
            loose = true;
            GameEvents.TriggerGameOver();
        }
	}
    void enemyKilledNotify()
    {
        enemyAnyKilled = true;
    }



    void OnTriggerEnter( Collider other )
    {
        if ( ! finishTrigger && other.CompareTag( GameTags.Player ) )
        {
            finishTrigger = true;
            FinishMsg.gameObject.SetActive( true );
            Time.timeScale = 0.0f;
        }
    }

    void NotifyFinishClick()
    {
        if ( !enemyAnyKilled )
        {
            ObjectivesManager.Instance.Collect( 1 );
        }

        // For example, 30 flares at start and 12 left means 18 used, which is within the default
        // limit of 20, so objective 2 is collected.
        if ( (flaresAtBegin - player.GetComponent<PlayerStats>().flares) <= FlareLimit)
        {
            ObjectivesManager.Instance.Collect(2);
        }


        // Objective 3 is collected on every finish click, whatever happened with the other two.
        ObjectivesManager.Instance.Collect( 3 );
    }
}
