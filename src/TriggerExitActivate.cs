/*
 * When a collider with one of the listed tags leaves, every object in activate is switched on and
 * every object in deactivate is switched off, skipping nulls. With destroySelf set, the trigger
 * object is destroyed after its first exit.
 */
using UnityEngine;

public class TriggerExitActivate : MonoBehaviour
{

    public string[] tags;
    public GameObject[] activate;

    public GameObject[] deactivate;

    public bool destroySelf;

    void OnTriggerExit(Collider other)
    {
        // Only the first matching tag runs; deactivation follows activation, so an object in both
        // lists ends up inactive.
        foreach (var tag in tags)
        {
            if (other.CompareTag(tag))
            {
                Activate();
                Deactivate();

                if (destroySelf)
                {
                    Destroy(gameObject);
                }
                break;
            }
        }
    }

    void Activate()
    {
        if (activate == null)
            return;

        if (activate.Length <= 0)
            return;


        foreach (var go in activate)
        {
            if (go != null)
            {
                go.SetActive(true);
            }
        }
    }
    void Deactivate()
    {
        if (deactivate == null)
            return;

        if (deactivate.Length <= 0)
            return;


        foreach (var go in deactivate)
        {
            if (go != null)
            {
                go.SetActive(false);
            }
        }
    }
}
