using UnityEngine;

/// <summary>
/// Mission script that ends the mission once the enemy general has lost at least GeneralDemage
/// health, then pauses for a message and teleports the player.
/// </summary>
public class USA7Logic : MonoBehaviour {
	
	
	private Player player;
	public USA7Teleport Teleport;
	public MessageLogic DemageGeneralMsg;

	private float healthStart;
	public int GeneralDemage = 2;
	private bool killGeneral;
	
	private bool findSubmarine;
	public Enemy EnemyGeneral;


	void Start(){
		EndMissionLogic.Instance.DeactiveSummaryTrigger();
		
		GameObject[] playerAll = GameObject.FindGameObjectsWithTag(GameTags.Player);
		for (int i =0; i < playerAll.Length; i ++){
			Player pl =  playerAll[i].GetComponent<Player>();
			if(pl != null){
				player = pl;
				break;
			}
		}
		
		// Health is captured once here, so the damage threshold counts from the general's health
		// at scene start.
		healthStart =  EnemyGeneral.GetComponent<EnemyStats>().Health;

		EnemyGeneral.transform.GetComponent<EnemyStats>().GetHitEnemy += getHitEnemyGeneral;
		DemageGeneralMsg.ClickMsq += clickDemageGeneral;
	
	}

	private void getHitEnemyGeneral(){
			// Fires on every hit. The first hit that takes health GeneralDemage or more below the
			// start value queues the message and collects the objective, once.
			if(!killGeneral && healthStart-GeneralDemage >= EnemyGeneral.GetComponent<EnemyStats>().Health){
				
			killGeneral = true;
			
			Invoke("afterDemageGeneral",0.5f);
			
			ObjectivesManager.Instance.Collect(1);
			
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<FollowTorpedo>().BlockBackToPlayer = true;
		}
	}
	
	private void afterDemageGeneral(){
			// Pausing is safe for the delayed call because Invoke runs on scaled time and was
			// queued before the pause.
			Time.timeScale = 0;
			DemageGeneralMsg.gameObject.SetActive(true);
				
	}
	
	private void clickDemageGeneral(){
			// Runs when the message is clicked, after the click has set timeScale back to 1. This
			// method leaves it as it is.
			EnemyGeneral.gameObject.SetActive(false);
			Teleport.gameObject.SetActive(true);
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<FollowTorpedo>().BlockBackToPlayer = false;
			CameraManager.Instance.currentState = CameraManager.CamStates.RETURN_TO_PLAYER;
	}
	
}
