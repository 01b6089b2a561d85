/*
 * Steers a rigidbody toward its current waypoint on every physics step. Each step adds thrust
 * along forward and damps speed by how far forward points away from the target. It then turns the
 * body toward the target, clamps speed to MaxSpeed and pins z to 0. The waypoint changes only when
 * the body enters the trigger of the current waypoint. ChangeWayPoint then picks the next index
 * for looping, ping-pong or one-way stop.
 */
using UnityEngine;

public class FollowWayPoints : MonoBehaviour
{
	public Transform[] wayPoints;

	float _velocity;
	float _velocity2;

	public float MaxSpeed = 4;
	public float MaxForce = 2;
	public float maximumRotateSpeed = 40;
	public float minimumTimeToReachTarget = 0.5f;
	public bool loop = true;

	public bool goBack = true;
	bool changeFlag = true;

	private Rigidbody _rigidbody;

	// Use this for initialization
	void Start()
	{
		_rigidbody = rigidbody;
		// A single null entry disables the component before any target is set. An empty array
		// leaves currentWayPoint null, so FixedUpdate does nothing.
		foreach (Transform tr in wayPoints)
		{
			if (tr == null)
			{
				Debug.Log("Assign Waypoints");
				this.enabled = false;
				return;
			}
		}

		if (wayPoints.Length > 0)
		{
			currentWayPoint = wayPoints[index_wp];
		}
		return;
	}

	void Update()
	{
	}

	void FixedUpdate()
	{
		if (currentWayPoint != null)
		{
			GoToPosition(currentWayPoint.position);
		}
	}


	void GoToPosition(Vector3 wp_position)
	{
		if (!stop)
		{
			Vector3 target = (wp_position - _rigidbody.position);
			Vector3 dir = target.normalized;
			float dotF = Vector3.Dot(dir, transform.forward);

			_rigidbody.velocity += transform.forward * MaxForce;
			// Both vectors are unit length, so dirDiff runs from 1 when aligned down to 1-√2 ≈
			// -0.41 when perpendicular. The 0.88 floor means each step keeps at least 88% of the
			// velocity; a dirDiff of 0.95 keeps 95%.
			float dirDiff = 1 - (dir - transform.forward).magnitude;
			_rigidbody.velocity *= (dirDiff<0.88f?0.88f:dirDiff);

			RotateTowards(wp_position, dotF);

			_rigidbody.velocity = Vector3.ClampMagnitude(_rigidbody.velocity, MaxSpeed);

			Vector3 pos = _rigidbody.position;
			// Forcing z to 0 keeps the body in the 2D play plane.
			pos.z = 0;
			_rigidbody.position = pos;
		}
		else
		{
			// Once stopped, the body gets no more thrust; raised drag lets it coast to rest.
			rigidbody.drag = 1;
		}
	}

	void RotateTowards(Vector3 wp_position, float dotF = 1)
	{
		// Only pitch and yaw are smoothed. Roll is kept as it is.
		Vector3 targetEuler = Quaternion.LookRotation(wp_position - _rigidbody.position, Vector3.up).eulerAngles;
		Vector3 currentEuler = _rigidbody.rotation.eulerAngles;

		_rigidbody.rotation = Quaternion.Euler(

		Mathf.SmoothDampAngle(currentEuler.x, targetEuler.x, ref _velocity, minimumTimeToReachTarget, maximumRotateSpeed),
		Mathf.SmoothDampAngle(currentEuler.y, targetEuler.y, ref _velocity2, minimumTimeToReachTarget, maximumRotateSpeed),
		currentEuler.z
		);
	}

	void ChangeWayPoint()
	{
		if (loop && !goBack)
		{
			index_wp = (index_wp += 1) % wayPoints.Length;
		}
		else if (loop && goBack)
		{
			// The direction flag flips at either end, so three points are visited 0,1,2,1,0,1…
			if (index_wp == 0)
			{
				changeFlag = true;
			}
			else if (index_wp == (wayPoints.Length - 1))
			{
				changeFlag = false;
			}

			if (changeFlag)
			{
				index_wp = (index_wp += 1) % wayPoints.Length;
			}
			else
			{
				index_wp = (index_wp -= 1) % wayPoints.Length;
			}
		}
		else if (!loop)
		{
			// Without looping, the index moves to the last waypoint and then sets stop. stop is
			// only cleared again when loop is true.
			index_wp++;
			if (index_wp > wayPoints.Length - 1)
			{
				index_wp = wayPoints.Length - 1;
				stop = true;
			}
		}

		if (loop)
		{
			stop = false;
		}

		currentWayPoint = wayPoints[index_wp];
	}

	Transform currentWayPoint;

	int index_wp = 0;
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag(GameTags.WayPoint))
		{
			foreach (Transform wp in wayPoints)
			{
				// Only the current waypoint's trigger advances the route; passing through any
				// other waypoint is ignored.
				if (wp == other.transform && wp == currentWayPoint)
				{
					ChangeWayPoint();
					break;
				}
			}
		}
	}

	bool stop = false;
}
