/*
 * Bobs the object around its start position by scaling amplitude per axis with a sine of level
 * time times Frequency. With both X and Y on, x uses cosine while y uses sine, tracing an ellipse.
 * Axes left off keep their full amplitude as a fixed offset.
 */
using UnityEngine;

public class Levitate : MonoBehaviour {
	private Vector3    storedPos;
	private Transform   _transf;
	
	public	Vector3	amplitude		= Vector3.up;
	public	float	Frequency 		= 1f;
	public	bool	Y				= true;
	public	bool	X				= false;
	public	bool	Z				= false;
	
	void    Awake() {
		 _transf        = transform;
	}
	
	void    Start(){
		storedPos      = transform.position;
	}
	
	void    Update() {
		float freq  = Time.timeSinceLevelLoad * Frequency;
		Vector3 delta = amplitude;
		if (X && Y) {
			delta.x = delta.x * Mathf.Cos(freq);	
		} else if (X){
			delta.x = delta.x * Mathf.Sin(freq);
		}
		if (Y) {
			delta.y = delta.y * Mathf.Sin(freq);
		}
		if (Z) {
			delta.z = delta.z * Mathf.Sin(freq);
		}
		_transf.position = (storedPos + delta);
	}
}
