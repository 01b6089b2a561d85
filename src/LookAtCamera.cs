using UnityEngine;

public class LookAtCamera : MonoBehaviour {
	public Transform cameraTransform;
	Transform _transform = null;

	// Use this for initialization
	void Awake () {
		_transform = transform;
	}
	
	// Use this for initialization
	void Start () {
		
		if(cameraTransform == null)
		{
			// Falls back to the CameraManager instance when nothing is assigned in the Inspector.
			cameraTransform = CameraManager.Instance._transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Matches the camera's facing direction, not the direction to its position.
		_transform.rotation = Quaternion.FromToRotation(_transform.forward, cameraTransform.forward) * _transform.rotation;
	}
}
