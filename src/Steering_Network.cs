/*
 * Moves and turns the object only where its networkView is locally owned, using keyboard axes or
 * the first touch's per-frame delta while it moves.
 */
using UnityEngine;

public class Steering_Network : MonoBehaviour
{
	private Vector2 speedFromTouch;
	public float Speed = 10f;
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (networkView.isMine)
		{
			InputMovement();
		}
	}

	void InputMovement()
	{

		float h = Input.GetAxis("Horizontal");
		float v = Input.GetAxis("Vertical");

		if (Input.touchCount > 0)
		{
			//Single touch control
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				speedFromTouch = Input.GetTouch(0).deltaPosition;
				h = speedFromTouch.x;
				v = speedFromTouch.y;
			}
		}
		
		Vector3 movement = new Vector3(h * Speed, v * Speed, 0);
		Vector3 heading = movement.normalized;
		// Eases toward the heading angle; with no input the heading is zero, so Atan2 gives 0.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler((Mathf.Atan2(heading.y, heading.x)*Mathf.Rad2Deg), 270, 0), Time.deltaTime);
		transform.Translate(movement * Time.deltaTime, Space.World);
	}
}
