/*
 * Sets the linked slider back to setTo, 0.5 by default, when this object receives the
 * OnDoubleClick message.
 */
using UnityEngine;

public class DoubleTap : MonoBehaviour
{
	public UISlider slider;

	public float setTo = 0.5f;

	private void OnDoubleClick()
	{
		if (slider != null)
		{
			slider.value = setTo;
		}
	}
}
