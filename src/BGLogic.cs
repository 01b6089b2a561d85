/*
 * Stretches the x scale of every object in ToScale once, in Awake, to a width chosen from how far
 * the camera view reaches to the right in world units.
 */
using UnityEngine;

public class BGLogic : MonoBehaviour
{
	// Hack for rescaling BG image...
	public Camera camera;
	public GameObject[] ToScale; 
	void Awake ()
	{
		Vector3 topLeftPixel = camera.ScreenToWorldPoint(Vector3.zero);
		Vector3 bottomRightPixel = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0.0f));
		
		float minRatio = 1.5f;
		float maxRatio = 2f;
		// Maps the world x of the screen's far corner from 1.5..2 onto 0..1. Lerp clamps t, so
		// 1.75 gives 62.5 and anything past 2 gives 70.
		float normalized = (bottomRightPixel.x - minRatio)/(maxRatio - minRatio);
		
		float size = Mathf.Lerp (55, 70, normalized);
		foreach (GameObject go in ToScale)
		{
			Vector3 scale = go.transform.localScale;
			scale.x = size;
			go.transform.localScale = scale;
		}
	}
}
