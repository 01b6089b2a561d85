/*
 * When the object wakes, points its UIButton at the MultiplayerConnector found by tag, so that a
 * click calls Connect and then ConnectToPhoton.
 */
using UnityEngine;

public class BtnMultiplayerLogic : MonoBehaviour {

	void Awake () {
		GameObject connector = GameObject.FindGameObjectWithTag("MultiplayerConnector");
		
		// Clearing first leaves these two delegates as the only click handlers, and they run in
		// the order they are added.
		gameObject.GetComponent<UIButton>().onClick.Clear();
		gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(connector.GetComponent<MultiplayerConnector>(),"Connect"));
		gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(connector.GetComponent<MultiplayerConnector>(),"ConnectToPhoton"));
	}
}
