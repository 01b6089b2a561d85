/*
 * Turns target, or its own transform when target is null, about the vertical axis by half a degree
 * per unit of horizontal drag times speed; dragging right turns it by a negative angle.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to an object and dragging it will make it rotate.
/// </summary>

[AddComponentMenu("NGUI/Examples/Spin With Mouse")]
public class SpinWithMouse : MonoBehaviour
{
    public Transform target;
    public float speed = 1f;
    public bool useLocalRotation = true;

    private Transform mTrans;

    void Start() { mTrans = transform; }

    void OnDrag(Vector2 delta)
    {
        // Clearing the click notification stops the drag from also counting as a click on release.
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;

        if (target != null)
        {
            if (useLocalRotation)
            {
                // Multiplying on the left turns the object about the parent's (or world) Y axis
                // rather than its own.
                target.localRotation = Quaternion.Euler(0f, -delta.x * 0.5f * speed, 0f) * target.localRotation;
            }
            else
            {
                target.rotation = Quaternion.Euler(0f, -delta.x * 0.5f * speed, 0f) * target.rotation;
            }
        }
        else if (useLocalRotation)
        {
            mTrans.localRotation = Quaternion.Euler(0f, -delta.x * 0.5f * speed, 0f) * mTrans.localRotation;
        }
        else
        {
            mTrans.rotation = Quaternion.Euler(0f, -delta.x * 0.5f * speed, 0f) * mTrans.rotation;
        }

    }
}
