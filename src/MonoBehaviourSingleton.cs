/*
 * Gives each subclass one lazily found instance: Instance takes an existing T in the scene or,
 * failing that, creates a GameObject named after T; GetInstance(false) returns only what is
 * cached, possibly null.
 */
using UnityEngine;

public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get { return GetInstance(true); }
	}

	public static T GetInstance(bool create)
	{
		if (instance == null && create)
		{
			instance = (T)FindObjectOfType(typeof(T));
			if (instance == null)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
		}
		return instance;
	}
}
