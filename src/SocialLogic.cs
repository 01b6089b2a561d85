/*
 * Sets a 60 fps target and initializes the social controller on Awake. It then maps level and
 * objective pairs to achievement ids and reports them.
 */
using UnityEngine;
public class SocialLogic : MonoBehaviour
{
	void Awake()
	{
		Application.targetFrameRate = 60;

		SocialController.Instance.Init();
	}

	public void ReportAchv(Levels level, int objId)
	{
		// USA scene N with objective 1 to 3 maps to an id of the form M{N}_{objId}; for example,
		// USA_Scene_3 with objId 2 gives M3_2.
		string sId = string.Empty;

		if (level == Levels.USA_Scene_1)
		{
			if (objId == 1)
			{
				sId = "M1_1";
			}
			else if (objId == 2)
			{
				sId = "M1_2";
			}
			else if (objId == 3)
			{
				sId = "M1_3";
			}
		}
		else if (level == Levels.USA_Scene_2)
		{
			if (objId == 1)
			{
				sId = "M2_1";
			}
			else if (objId == 2)
			{
				sId = "M2_2";
			}
			else if (objId == 3)
			{
				sId = "M2_3";
			}
		}
		else if (level == Levels.USA_Scene_3)
		{
			if (objId == 1)
			{
				sId = "M3_1";
			}
			else if (objId == 2)
			{
				sId = "M3_2";
			}
			else if (objId == 3)
			{
				sId = "M3_3";
			}
		}
		else if (level == Levels.USA_Scene_4)
		{
			if (objId == 1)
			{
				sId = "M4_1";
			}
			else if (objId == 2)
			{
				sId = "M4_2";
			}
			else if (objId == 3)
			{
				sId = "M4_3";
			}
		}
		else if (level == Levels.USA_Scene_5)
		{
			if (objId == 1)
			{
				sId = "M5_1";
			}
			else if (objId == 2)
			{
				sId = "M5_2";
			}
			else if (objId == 3)
			{
				sId = "M5_3";
			}
		}
		else if (level == Levels.USA_Scene_6)
		{
			if (objId == 1)
			{
				sId = "M6_1";
			}
			else if (objId == 2)
			{
				sId = "M6_2";
			}
			else if (objId == 3)
			{
				sId = "M6_3";
			}
		}
		else if (level == Levels.USA_Scene_7)
		{
			if (objId == 1)
			{
				sId = "M7_1";
			}
			else if (objId == 2)
			{
				sId = "M7_2";
			}
			else if (objId == 3)
			{
				sId = "M7_3";
			}
		}

		// Reported even when no branch matched, with sId still at its initial value; the progress
		// argument is always 100.
		SocialController.Instance.ReportAchievment(sId, 100.0f);
	}
	
	public void ReportMultiAchv()
	{
		SocialController.Instance.ReportAchievment("Multi_1", 100.0f);
	}
}
