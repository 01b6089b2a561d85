/*
 * Exposes the water level object and its cached transform globally, set in Awake.
 */
using UnityEngine;

public class WaterLevel : MonoBehaviour
{
	public static WaterLevel Instance;

	[HideInInspector]
	public Transform cachedTransf;

	private void Awake()
	{
		Instance = this;
		cachedTransf = transform;
	}
}
