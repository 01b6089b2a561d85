using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The device back button (Escape) calls the most recently added listener. A press in the frame a
/// listener was added is ignored, so the press that opened a screen does not reach that screen too.
/// </summary>
public class HardwareButtonService : MonoBehaviour
{
	static HardwareButtonService instance;
	List<Action> listeners = new List<Action>();
	int addedFrame = -1;

	static HardwareButtonService Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("_hardwareButtonService");
				go.hideFlags = HideFlags.HideInHierarchy;
				instance = go.AddComponent<HardwareButtonService>();
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}

	public static void AddListener(Action listener)
	{
		Instance.listeners.Add(listener);
		instance.addedFrame = Time.frameCount;
	}

	public static void RemoveListener(Action listener)
	{
		if (instance != null)
			instance.listeners.Remove(listener);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && listeners.Count > 0 && addedFrame != Time.frameCount)
			listeners[listeners.Count - 1]();
	}
}
