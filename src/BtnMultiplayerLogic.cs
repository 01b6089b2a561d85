using UnityEngine;

public class BtnMultiplayerLogic : MonoBehaviour {

	/// <summary>
	/// Clears the Inspector handlers, then adds Connect and ConnectToPhoton. NGUI calls them in the
	/// order they were added.
	/// </summary>
	void Awake () {
		GameObject scriptPath = GameObject.FindGameObjectWithTag("MultiplayerConnector");
		
		gameObject.GetComponent<UIButton>().onClick.Clear();
		gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(scriptPath.GetComponent<MultiplayerConnector>(),"Connect"));
		gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(scriptPath.GetComponent<MultiplayerConnector>(),"ConnectToPhoton"));
	}
}
