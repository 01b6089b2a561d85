/*
 * Enables or disables every listed behaviour at once, skipping empty or destroyed entries.
 */
using UnityEngine;

public class DisableComponents : MonoBehaviour {
	public MonoBehaviour[]	components;
	
	public void Set(bool active)
	{
		foreach(MonoBehaviour component in components)
		{
			if(component)
				component.enabled = active;
		}	
	}
}
