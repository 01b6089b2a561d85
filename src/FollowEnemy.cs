/*
 * Eases this object toward a target's position plus an offset in each late frame and turns it
 * toward the target. SetParams sets the target, and nothing moves while lookAt is null.
 */
using UnityEngine;

public class FollowEnemy : MonoBehaviour {
	
	[HideInInspector]
	public Transform lookAt;
	private Transform _transform = null;
	public Vector3 offset = Vector3.zero;
	public float smooth = 1;

	private void Start()
	{
		_transform = transform;
	}
	
	private void LateUpdate() 
	{
		if(lookAt != null)
		{
			Vector3 targetPos = lookAt.position + offset;
			Vector3 lerpPos = Vector3.Lerp(_transform.position, targetPos, smooth * Time.deltaTime);
			_transform.position = lerpPos;
			SmoothLookAt();
		}
	}
	
	public void SetParams(Transform lookAt, Vector3 offset = new Vector3())
	{
		this.lookAt = lookAt;
		// A zero offset keeps the current one, so zero can't be set through here.
		if(offset != Vector3.zero)
			this.offset = offset;
	}
	
	void SmoothLookAt()
	{
		Vector3 relativePos = lookAt.position + new Vector3(0, offset.y, 0) - _transform.position;
		
		// the second argument, upwards, defaults to Vector3.up
		Quaternion rotation = Quaternion.LookRotation(relativePos, Vector3.up);
		_transform.rotation = Quaternion.Lerp(_transform.rotation, rotation, smooth * Time.deltaTime);
	}
}
