/*
 * Aims its camera at target once on start, in the editor too.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class LookAtStatic : MonoBehaviour {

	public Transform target;
	// Use this for initialization
	void Start () {
		if(target)
			camera.transform.LookAt(target.position);
		
	}
}
