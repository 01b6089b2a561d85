/*
 * Sets the GUI texture's pixel inset to a zero-sized rect at the screen center.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StretchTexture : MonoBehaviour {
	
	void Start ()
	{
		Rect r = new Rect ( Screen.width / 2.0f, Screen.height / 2.0f, 0.0f, 0.0f );
		guiTexture.pixelInset = r;
	}
}
