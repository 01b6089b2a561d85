using UnityEngine;

public class ObjectivesManager : MonoBehaviour
{
	public static ObjectivesManager Instance;

	public int enemiesKilled;

	private bool[] collected = new bool[3];

	public bool isMissionComplete
	{
		get
		{
			return collected[2];
		}
	}

	public int numObjectivesComplete
	{
		get
		{
			int count = 0;
			for (int i = 0; i < collected.Length; i++)
			{
				if (collected[i])
				{
					count++;
				}
			}
			return count;
		}
	}

	private void Awake()
	{
		Instance = this;
		GameEvents.EnemyKilled += OnEnemyKilled;
	}

	private void OnDestroy()
	{
		GameEvents.EnemyKilled -= OnEnemyKilled;
	}

	private void OnEnemyKilled()
	{
		enemiesKilled++;
	}

	// Each objective (1 to 3) counts once per run: star and save, achievement, then its event.
	public void Collect(int number)
	{
		if (collected[number - 1])
		{
			return;
		}
		collected[number - 1] = true;
		HUD_Items.Instance.objectivesTab.SetObjective(number, true);
		// The mission's own level: the menu resets LevelsLoader.currentLevel when its popup closes on unload.
		GameObject.FindGameObjectWithTag("SocialLogic").GetComponent<SocialLogic>().ReportAchv(Game_Resources.Instance.currentMission.level, number);
		if (number == 1)
		{
			GameEvents.TriggerObjective1Complete();
		}
		else if (number == 2)
		{
			GameEvents.TriggerObjective2Complete();
		}
		else
		{
			GameEvents.TriggerObjective3Complete();
		}
	}
}
