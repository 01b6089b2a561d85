/*
 * Moves this object onto the given transform's world position when Lunch is called.
 */
using UnityEngine;

public class TutorialToObjectOther : MonoBehaviour
{
    public void Lunch(Transform trans) {
        gameObject.transform.position = trans.position;
    }
}
