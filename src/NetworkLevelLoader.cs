/*
 * A level loader that creates itself on first use and lives on a hidden GameObject that survives
 * scene loads. It pauses legacy network sending on group 0 and the incoming message queue, sets
 * the level prefix and loads the level, then turns networking back on two frames later.
 */
using UnityEngine;

public class NetworkLevelLoader : MonoBehaviour
{
	static NetworkLevelLoader instance;
	public static NetworkLevelLoader Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("_networkLevelLoader");
				go.hideFlags = HideFlags.HideInHierarchy;
				instance = go.AddComponent<NetworkLevelLoader>();
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}
	public void LoadLevel(Levels LevelName, int prefix = 0)
	{
		// Stopping running coroutines first means a new request cancels the resume steps of an
		// earlier load that has not finished.
		StopAllCoroutines();
		StartCoroutine(doLoadLevel(LevelName, prefix));
	}
	System.Collections.IEnumerator doLoadLevel(Levels LevelName, int prefix)
	{
		Network.SetSendingEnabled(0, false);
		Network.isMessageQueueRunning = false;
		// The prefix is added to network view IDs, so messages tagged for a different level prefix
		// are not applied to the new scene.
		Network.SetLevelPrefix(prefix);
		LevelsLoader.LoadLevel (LevelName);
		// Waiting two frames gives the scene load time to finish before queued messages are
		// handled and sending resumes.
		yield return null;
		yield return null;

		Network.isMessageQueueRunning = true;
		Network.SetSendingEnabled(0, true);
	}
}
