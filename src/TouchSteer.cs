/*
 * Destroys its object two seconds of scaled time after each enable.
 */
using UnityEngine;

public class TouchSteer : MonoBehaviour
{

    void OnEnable()
    {
        Invoke("stop", 2.0f);
    }
    void stop()
    {
        Destroy(gameObject);
    }
}
