/*
 * Holds a sphere collider reference; its Start and Update are empty.
 */
using UnityEngine;

public class ShowShadow : MonoBehaviour {

	public SphereCollider trigger;
	
	void Start () {
	
	}

	void Update () {
	
	}
}
