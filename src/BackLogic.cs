/*
 * Makes the Escape key act like this back button: it runs the ClickSetActive on the same object if
 * there is one, and for Btn_Back_1_Photon it also disconnects multiplayer.
 */
using UnityEngine;

public class BackLogic : MonoBehaviour {

    private void Update() 
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            var comp = gameObject.GetComponent<ClickSetActive>();

            if (comp != null)
                comp.OnClick();

            if (name.Equals("Btn_Back_1_Photon"))
            {
                // Disconnect from photonServer
                MultiplayerConnector.Instance.Disconnect();
            }
        }       
	}
}
