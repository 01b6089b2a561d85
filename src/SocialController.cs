/*
 * Lazily created plain-class singleton that forwards the game-service connection and achievement
 * reports to UM_GameServiceManager's shared instance.
 */
using UnityEngine;

public class SocialController
{
	static SocialController instance;

	public static SocialController Instance
	{
		get
		{
			if (instance == null)
				instance = new SocialController();
			return instance;
		}
	}

	public void Init()
	{
		SA_Singleton<UM_GameServiceManager>.Instance.Connect();
	}

	public void ReportAchievment(string id, float percent)
	{
		SA_Singleton<UM_GameServiceManager>.Instance.ReportAchievement(id, percent);
	}
}
