/*
 * On every enable, snaps this object onto ToObj's world position; ToObj must be assigned.
 */
using UnityEngine;

public class TutorialToObject : MonoBehaviour
{
    public GameObject ToObj;
    void OnEnable() { 
        gameObject.transform.position = ToObj.transform.position;
    }
}
