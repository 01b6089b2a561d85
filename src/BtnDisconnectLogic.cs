/*
 * When the object wakes, rewires its UIButton so that a click calls Disconnect on the
 * MultiplayerConnector found by tag, replacing any earlier click handlers.
 */
using UnityEngine;

public class BtnDisconnectLogic : MonoBehaviour {

	void Awake () {
		GameObject connector = GameObject.FindGameObjectWithTag("MultiplayerConnector");
		
		gameObject.GetComponent<UIButton>().onClick.Clear();
		gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(connector.GetComponent<MultiplayerConnector>(),"Disconnect"));		
	}
	
	
}
