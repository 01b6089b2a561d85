/*
 * Scales this object to cover an orthographic camera's view when OnRezChange is called. Height is
 * twice orthographicSize, and width is that times aspect.
 */
using UnityEngine;

public class StretchToCamera : MonoBehaviour {
	public Camera cam;
	
	private Transform _transf;
	public int pixelsToUnits = 1;
	
	void Awake()
	{
		_transf = transform;
	}
	
	public void OnRezChange() {
		if (cam == null || _transf == null) {
			return;
		}
		_transf.localScale = new Vector3((cam.aspect * cam.orthographicSize*2.0f), (cam.orthographicSize*2.0f), 1.0f);
	}
	

}
