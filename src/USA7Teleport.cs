/*
 * Fades the screen and, 0.25 s later, moves the first tagged Player and the main camera to this
 * object's x and y, then fades back.
 */
using UnityEngine;

public class USA7Teleport : MonoBehaviour {

	private Transform teleportPlayer;	
	 private Player player;
	void Start () {
		teleportPlayer = gameObject.transform;
		Fader.ON(0.25f);
		// The player lookup below runs before this delayed call fires, so teleport can use it.
		Invoke("teleport",0.25f);
		
		GameObject[] playerAll = GameObject.FindGameObjectsWithTag(GameTags.Player);
		for (int i =0; i < playerAll.Length; i ++){
			Player pl =  playerAll[i].GetComponent<Player>();
			if(pl != null){
				player = pl;
				break;
			}
		}

	}
	private void teleport(){
		Fader.OFF(0.25f);
			// The parent's position is only a starting value: x and y are taken from this object
			// and z is set to 0.
			var pos = player.transform.parent.transform.position;
			pos.x = teleportPlayer.position.x;
			pos.y = teleportPlayer.position.y;
			pos.z = 0;
			player.transform.position = pos;
			
			var posCam = Camera.main.transform.position;
			// The camera takes the same x and y but keeps its own z.
			posCam.x=teleportPlayer.position.x;
			posCam.y=teleportPlayer.position.y;
			Camera.main.transform.position = posCam;
	}
}
