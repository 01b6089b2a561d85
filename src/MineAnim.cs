/*
 * Moves the object along an ellipse around its starting local position and turns its up axis along
 * the line from the hinge to the new position.
 */
using UnityEngine;

public class MineAnim : MonoBehaviour
{
    public Transform hinge;
    // for debug only
    public bool showLine;

    public float MaxRotX = 4f;
    public float MaxRotY = 2f;
    public float Speed = 1f;
    public bool asyncMove = true;

    private Transform _transform;

    private Vector3 startPoint;

    private float angle;
    private Vector3 newPos;

    void Start()
    {
        _transform = transform;
        startPoint = _transform.localPosition;
        newPos = _transform.localPosition;

        if (asyncMove)
        {
            // A random phase between 0 and 2π keeps several of these from moving in step.
            angle += Random.value * Mathf.PI * 2;
        }
    }

    void Update()
    {
        angle += Time.deltaTime * Speed;

        float sinX = Mathf.Cos(angle);
        float sinY = Mathf.Sin(angle);

        // Speed is in radians per second; MaxRotX and MaxRotY are the ellipse radii in local
        // units.
        newPos.x = startPoint.x + sinX * MaxRotX;
        newPos.y = startPoint.y + sinY * MaxRotY;

        _transform.localPosition = newPos;

        if (showLine)
            Debug.DrawLine(hinge.position, _transform.position, Color.red);

        _transform.rotation = Quaternion.FromToRotation(Vector3.up, newPos - hinge.localPosition);


    }
}
