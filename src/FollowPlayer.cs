/*
 * Moves the camera toward a fixed offset from lookAt and turns it toward lookAt, easing both each
 * physics step once a Player exists.
 */
using UnityEngine;
using System.Collections;

public class FollowPlayer : MonoBehaviour {

    [HideInInspector]
    public Player player;
    [HideInInspector]
    public Vector3 offset;
    public GameObject cameraBubbles;

    private Transform _transform;
    public float smooth = 1.0f;
    public float waterPositionY = 34.5f;

    public Transform lookAt;	
		
	void Start() 
	{
        // The offset comes from the placement in the scene, so lookAt must be assigned before
        // Start.
        offset = transform.position - lookAt.position;
        _transform = transform;

        StartCoroutine(DoGetPlayer());
	}

    private IEnumerator DoGetPlayer()
    {
        while (Player.Instance == null)
            yield return null;
        player = Player.Instance;
    }

    void FixedUpdate()
    {
        if (player == null)
            return;

		Vector3 targetCamPos = lookAt.position + offset;
		
	 	// Covers smooth * deltaTime of the gap per step: smooth 1 with a 0.02 s step closes 2%
	 	// each step.
	 	Vector3 fromTo = Vector3.Lerp(_transform.position, targetCamPos ,smooth * Time.deltaTime);
	 	_transform.position = fromTo;

		SmoothLookAt(); 	
      
	}
	
	void SmoothLookAt() 	
	{
        Vector3 relPlayerPosition = lookAt.position - _transform.position;
        Quaternion target = Quaternion.LookRotation(relPlayerPosition, Vector3.up);
		_transform.rotation = Quaternion.Lerp(_transform.rotation, target, smooth * Time.deltaTime);
    }
}
