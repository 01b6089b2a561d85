/*
 * Fails the mission from outside: sets the flag and the end cause first, then raises game over.
 */
using UnityEngine;

public class MissionFailLogic : MonoBehaviourSingleton<MissionFailLogic>
{
	public bool FailMission;

	public void ExternalFail(string reason)
	{
		FailMission = true;
		EndMissionLogic.Instance.EndGameCause = reason;
		GameEvents.TriggerGameOver();
	}
}
