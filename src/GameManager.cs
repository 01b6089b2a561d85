/*
 * Holds shared game setup. GameSettings is a persistent singleton that starts in-app purchasing
 * and keeps mobile screens awake. GameTags holds tag names, and SpriteNames holds UI sprite lists
 * indexed by side. Game_Resources keeps the per-side mission tables, ship parameters and the
 * chosen side, and it saves and loads mission progress as delimited text through SaveSingleton.
 * Game tracks the current and previous states. LevelsLoader maps Levels values to scene names and
 * loads scenes only when the level is registered.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using uint32 = System.UInt32;

using UnityEngine;
using Random = UnityEngine.Random;

public class GameSettings : MonoBehaviour
{
	public static GameSettings Instance;

	public bool stopSleep = true;

	/// <summary>
	/// The first instance survives scene loads and starts purchasing once. Duplicates made by
	/// reloading a scene are destroyed immediately, but they still set runInBackground.
	/// </summary>
	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
			MonoBehaviourSingleton<IAPurchase>.Instance.StartManually();
		}
		else
		{
			DestroyImmediate(gameObject);
		}

		Application.runInBackground = true;
	}

	private void Start()
	{
		// Screen sleep is disabled only on Android and iPhone players; other platforms keep the
		// default.
		if (stopSleep)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
			}

			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
			}
		}
	}
}

public class GameTags
{
	public static readonly string Player = "Player";
	public static readonly string Enemy = "Enemy";
	public static readonly string Uncollidable = "Uncollidable";

	public static readonly string PlayerNoise = "PlayerNoise";
	public static readonly string PlayerVision = "PlayerVision";

	public static readonly string Mine = "Mine";

    public static readonly string WayPoint = "WayPoint";
    public static readonly string Flare = "Flare";

	public static readonly string PlayerOther = "PlayerOther";

	public static readonly string Terrain = "Terrain";
	public static readonly string Torpedo = "Torpedo";

	public static readonly string EnemyShip = "ShipEnemy";

	public static readonly string DeepseaMine = "DeepseaMine";

	public static readonly string MultiPlayerLogic = "MultiPlayerLogic";
}

public class Game_Resources : MonoBehaviour
{
	public static readonly int MISSION_COUNT = 7;
	public static Game_Resources Instance;

	[Serializable]
	public class Mission
	{
		public int missionNumber;
		public Levels level;
		public GameModes mode;
		public ShipTypes shipType;
		/// <summary>
		/// There are three objective flags, and the third one alone marks the mission as complete.
		/// </summary>
		public bool[] objectives = new bool[3];

		public void ClearObjectives()
		{
			for (int i = 0; i < objectives.Length; i++)
			{
				objectives[i] = false;
			}
		}

		public bool isMissionComplete
		{
			get
			{
				return objectives[2];
			}
		}

		public bool areObjectivesComplete
		{
			get
			{
				for (int i = 0; i < objectives.Length; i++)
				{
					if (objectives[i] == false)
						return false;
				}
				return true;
			}
		}
		
		/// <summary>
		/// The expected format is "number|level|mode|ship|flags". For example, "3|2|0|1|110" gives
		/// missionNumber 3 and objectives true, true, false. Each character of the fifth field sets
		/// the objective at the same index, and any character other than '0' counts as true.
		/// </summary>
		public void Load(string m)
		{
			char[] delimiterChars = { '|' };
			string[] wordsSaved = m.Split(delimiterChars);

			missionNumber = Convert.ToInt32(wordsSaved[0]);
			level = (Levels)Convert.ToInt32(wordsSaved[1]);
			mode = (GameModes)Convert.ToInt32(wordsSaved[2]);
			shipType = (ShipTypes)Convert.ToInt32(wordsSaved[3]);

			string objs = wordsSaved[4];

			for (int i = 0; i < objs.Length; i++)
			{
				if ((objs[i].ToString()).Equals("0"))
				{
					objectives[i] = false;
				}
				else
				{
					objectives[i] = true;
				}
			}
		}

		public string GetSave()
		{
			string s = string.Empty;

			for (int i = 0; i < objectives.Length; i++)
			{
				if (objectives[i] == false)
					s += "0";
				else
					s += "1";
			}
		
			// Enums are stored as their int values. Reordering the Levels, GameModes or ShipTypes
			// members would change what existing saves mean.
			return missionNumber + "|" + (int)level + "|" + (int)mode + "|" + (int)shipType + "|" + s;
		}

		public Mission()
		{ }
	}

	[Serializable]
	public struct ShipParams
	{
		public string Name;
		public float speed;
		public float healthFactor;
		public int MaxNoise;
		public float repairSpeed;

		public float TorpedoPower;
		public float TorpdeoLife;
		public float TorpdeoMaxSpeed;
		public float TorpdeoRotSpeed;

		public int LvlAvaiable;
	}

	[Serializable]
	public struct ShipMax
	{
		public float TorpdeoPower;
		public float TorpdeoSpeed;
		public float TorpdeoRotSpeed;
		public float TorpdeoRange;

		public float SubSpeed;
		public float SubHealth;
		public float SubRepairSpeed;
		public float SubSilence;
	}

	public static string PlayerName;

	/// <summary>
	/// Every element must be non-null before Awake, because SetDefaultValuesToArray writes into
	/// them.
	/// </summary>
	public Mission[] USA_Missions = new Mission[MISSION_COUNT];
	public Mission[] ZSRR_Missions = new Mission[MISSION_COUNT];

	/// <summary>
	/// Row 0 is USA and row 1 is ZSRR. These are the same objects as in the per-side arrays, so
	/// loading through this table updates them too.
	/// </summary>
	public Mission[,] Missions = new Mission[2, MISSION_COUNT];

	public Mission currentMission;

	public ShipParams[] shipsParams = new ShipParams[12];
	public ShipMax shipMax = new ShipMax();

	public Sides sidePicked;
	
	public bool debug = false;
	
	#region Unity_Funcs
	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
			return;
		}

		// Defaults are set first and any save overwrites them. When no save exists, the defaults
		// are written out so that a save is created.
		SetDefaultValuesToArray();
		
		if (!LoadFromFileToArray())
		{
			SaveFromArrayToFile();
		}

		// Empty ship names take the enum name at the same index, so shipsParams needs at least as
		// many entries as ShipTypes has names.
		string[] names = Enum.GetNames(typeof(ShipTypes));
		for(int kk = 0; kk < names.Length; kk++)
		{
			if (string.IsNullOrEmpty(shipsParams[kk].Name))
				shipsParams[kk].Name = names[kk];
		}

		// The multiplayer mission is not part of Missions, so it is never saved.
		MissionMulti = new Mission();
		MissionMulti.level = Levels.Multiplayer_Arena;
		MissionMulti.mode = GameModes.MULTIPLAYER;
	}

	[HideInInspector]
	public Mission MissionMulti;

	public bool DeleteSavedFile()
	{
		if (System.IO.File.Exists(Application.persistentDataPath + "/Missions.dat"))
		{
			System.IO.File.Delete(Application.persistentDataPath + "/Missions.dat");
			Debug.Log("Deleted save from: " + Application.persistentDataPath + "/Missions.dat");
			return true;
		}
		else
		{
			Debug.Log("Cant delete from - file doesnt exist: " + Application.persistentDataPath + "/Missions.dat");
			return false;
		}
	}

	public void ClearAndSave()
	{
		DeleteSavedFile();
		SetDefaultValuesToArray();
		SaveFromArrayToFile();
		Debug.Log("Clear And Save");
	}

	private void SetDefaultValuesToArray()
	{
		for (int i = 0; i < MISSION_COUNT; i++)
		{
			// Enum arithmetic means each side's scenes must be consecutive in Levels; i = 2 picks
			// the third scene and gives missionNumber 3.
			USA_Missions[i].level = Levels.USA_Scene_1 + i;
			USA_Missions[i].mode = GameModes.SINGLEPLAYER;
			USA_Missions[i].missionNumber = i + 1;
			USA_Missions[i].ClearObjectives();
			Missions[0, i] = USA_Missions[i];

			ZSRR_Missions[i].level = Levels.ZSRR_Scene_1 + i;
			ZSRR_Missions[i].mode = GameModes.SINGLEPLAYER;
			ZSRR_Missions[i].missionNumber = i + 1;
			ZSRR_Missions[i].ClearObjectives();
			Missions[1, i] = ZSRR_Missions[i];
		}
	}

	void Update()
	{
		if (debug)
		{
			if (Input.GetKeyUp(KeyCode.S))
			{
				SaveFromArrayToFile();
			}

			if (Input.GetKeyUp(KeyCode.L))
			{
				LoadFromFileToArray();
			}

			if (Input.GetKeyUp(KeyCode.Delete))
			{
				DeleteSavedFile();
			}

			if (Input.GetKeyUp(KeyCode.C))
			{
				ClearAndSave();
			}
		}
	}
	#endregion

	
	public void SaveFromArrayToFile()
	{
		string sd = string.Empty;

		// Writes 14 records, USA first, each followed by '#'. The trailing '#' gives an empty 15th
		// piece on split, which Load never reads.
		for (int s = 0; s < 2; s++)
		{
			for (int m = 0; m < MISSION_COUNT; m++)
			{
				Mission mis = Missions[s, m];
				string st = mis.GetSave();

				sd += st + "#";
			}
		}

		SaveSingleton.Instance.SaveMissions(sd);
	}

	public bool LoadFromFileToArray()
	{
		SaveSingleton.Instance.LoadMissions();
		// An empty string means there is no save. The method returns false, so Awake writes the
		// defaults.
		if(SaveSingleton.Instance.plyMission.Equals(string.Empty))
		{
			return false;
		}

		char[] delimiterChars = { '#' };
		string[] wordsSaved = SaveSingleton.Instance.plyMission.Split(delimiterChars);

		int st = 0;

		for (int s = 0; s < 2; s++)
		{
			for (int m = 0; m < MISSION_COUNT; m++)
			{
				Mission mis = Missions[s, m];
				mis.Load(wordsSaved[st]);

				st++;
			}
		}

		return true;
	}
}


public class SpriteNames
{
	public static string[] captainHeads = { "general_usa", "general_zsrr" };
	public static string[] badges = { "usa_eagle", "soviet_star" };
	public static string[] mission_accomp_fail = { "win_mission_accomplished", "mission_aborted" };
	/// <summary>
	/// Three medals per side, in the same side order as badges. EndMissionLogic indexes them as
	/// side*3 + objectives - 1.
	/// </summary>
	public static string[] medals = { "medal_brown_usa", "medal_silver_usa", "medal_gold_usa", "medal_brown_zsrr", "medal_silver_zsrr", "medal_gold_zsrr" };
}

public class Game
{
	public static GameStates currentState = GameStates.MAIN_MENU_START;
	public static GameStates previousState;


	/// <summary>
	/// Setting the same state again does nothing, so previousState always holds the last different
	/// state.
	/// </summary>
	public static void SetState(GameStates state)
	{
		if (currentState == state)
			return;

		previousState = currentState;
		currentState = state;
	}

}

public class GlobalVariables
{
	public static float DEATH_MATCH_ROUND_TIME = 600.0f;
    public static float TEAM_DEATH_MATCH_ROUND_TIME = 600.0f;
}

public sealed class LevelsLoader
{
	/// <summary>
	/// Declared before Instance, so the dictionary already exists when the constructor runs during
	/// static initialization.
	/// </summary>
	public static Dictionary<Levels, string> levels = new Dictionary<Levels,string>();

	public static Levels currentLevel;

	public static readonly LevelsLoader Instance = new LevelsLoader();

	private LevelsLoader()
	{
		// Registers the first 17 Levels values. Each scene name is the enum member's name, so the
		// scene files must be named to match.
		for (int i = 0; i < 17; i++)
		{
			RegisterLevel((Levels)i);
		}
	}


	public static void LoadLevel(Levels level)
	{
		if(levels.ContainsKey(level) == false)
		{
			Debug.Log("Cannot Load Level: " + level.ToString() + " ...register before loading" );
			return;
		}

		Application.LoadLevel(levels[level]);
		LevelsLoader.currentLevel = level;
	}

	public void RegisterLevel(Levels level)
	{
		if (levels.ContainsKey(level) == true)
		{
			Debug.Log("Cannot Register Level: " + level.ToString() + " ...already registered");
			return;
		}
		levels.Add(level, level.ToString());
	}
}
