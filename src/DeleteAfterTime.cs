using UnityEngine;

public class DeleteAfterTime : MonoBehaviour {

	private float time_past = 0f;
	public float liveTime = 10.0f; //when the time pass, this object will delete

	
	void Start () {
	
	}
	

	void Update () {
	    time_past += Time.deltaTime;
		
		// A liveTime of zero or less removes the object on its first Update.
		if(time_past > liveTime)
		{
			Destroy(gameObject);
		}
	}
}
