/*
 * Counts frames in windows of about one second, shows the count on a label, and keeps running
 * across scene loads.
 */
using UnityEngine;

public class FPSDisplayScript : MonoBehaviour {
    private float timeA;
    private int fps = 0;
    private int lastFPS = 0;
    public UILabel FPSLabel;

    // Use this for initialization
    void Start () {
        timeA = Time.time;
        DontDestroyOnLoad(this);
    }
	
	// Update is called once per frame
	void Update () {
        if (Time.time - timeA <= 1) {
            fps++;
        } else {
            // The frame that closes the window is counted too, so 59 counted frames show as
            // FPS:60.
            lastFPS = fps + 1;
            FPSLabel.text = "FPS:" + lastFPS;
            timeA = Time.time;
            fps = 0;
        }
    }
}
