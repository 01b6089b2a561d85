/*
 * Runs its list of NGUI event delegates whenever the object receives OnClick.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnClickAction : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}
