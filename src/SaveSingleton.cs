/*
 * Holds the player's settings and progress in one lazily created object and mirrors them to Unity
 * PlayerPrefs under the keys in Constants. Creating the instance runs load, which copies each
 * stored key into its field or, when the key is absent, writes the field's default so the key
 * exists afterwards. save writes the same seven fields back, while the mission string goes through
 * SaveMissions and LoadMissions only.
 */
using UnityEngine;
using System.Xml.Serialization;

public class SaveSingleton
{
	#region Constants

	public static class Constants
	{
		public const string VER_TXT = "ver_save";
		public const string SFX_TXT = "soundvol";
		public const string MUSIC_TXT = "musicvol";
		public const string PLY_NAME_TXT = "ply_name";
		public const string PLY_EXP_TXT = "ply_exp";
		public const string PLY_MODEL_TXT = "ply_model";
		public const string WATER_EFFECT = "water";
		public const string PLY_MISSION = "mission";
		public const string PLY_TUT = "tut";
	}
	#endregion

	public int plySubModel;
	public int plyExp;
	public int plyTut;

	#region Variables

	public float ver = 1f;
	public int sfx = 1;
    public int water = 1;
	public string plyName = string.Empty;
	/// <summary>
	/// Ascending table of 30 experience totals starting at 0, with growing gaps (300, 600, 900,
	/// then 1125, 1350, ...); this class never reads it.
	/// </summary>
	public int [] plyExpTab = {0,300,900,1800,2925,4275,5850,7650,9675,11925,14400,17100,20025,23175,26550,30150,33975,38025,42300,46800,51525,56475,61650,67050,72675,78525,84600,90900,97425,104175};
	public string plyMission = string.Empty;
	#endregion
	
	public SaveSingleton() {
		load();
		// plyName is still empty here when no name key existed (load stored the empty default) or
		// an empty name was stored.
		if (plyName.Equals(string.Empty)){
		    // Random.Range with ints excludes the upper bound, so names run from Player_1 to
		    // Player_998; save keeps the name for later launches.
		    plyName = "Player_"+Random.Range(1,999);
            save();
        }
	}

	private static SaveSingleton instance = null; 
	public static SaveSingleton Instance
	{ 
        get { 
            // The first read of Instance builds the object, which runs load against PlayerPrefs.
            if (instance == null) {
                instance = new SaveSingleton();
            }
            return instance; 
        } 
   }

	/**
	 * Pedidos da GC logic
	 **/
	public void GCLogic(string name){
	}

	/// <summary>
	/// Writes the fields load reads, key for key; plyMission is not among them.
	/// </summary>
	public void save() {
		PlayerPrefs.SetFloat(Constants.VER_TXT, ver);
		PlayerPrefs.SetInt(Constants.SFX_TXT, sfx);
		PlayerPrefs.SetString(Constants.PLY_NAME_TXT, plyName);
        PlayerPrefs.SetInt(Constants.PLY_EXP_TXT, plyExp);
        PlayerPrefs.SetInt(Constants.PLY_MODEL_TXT, plySubModel);
        PlayerPrefs.SetInt(Constants.WATER_EFFECT, water);
        PlayerPrefs.SetInt(Constants.PLY_TUT, plyTut);
	}
	
	public void load() {
		if (PlayerPrefs.HasKey(Constants.VER_TXT)){
			ver = PlayerPrefs.GetFloat(Constants.VER_TXT);
		}else{
			PlayerPrefs.SetFloat(Constants.VER_TXT, ver);
		}

		if (PlayerPrefs.HasKey(Constants.SFX_TXT)){
			sfx = PlayerPrefs.GetInt(Constants.SFX_TXT);
		}else{
			PlayerPrefs.SetInt(Constants.SFX_TXT, sfx);
		}

		if (PlayerPrefs.HasKey(Constants.PLY_NAME_TXT)){
			plyName = PlayerPrefs.GetString(Constants.PLY_NAME_TXT);
		}else{
			PlayerPrefs.SetString(Constants.PLY_NAME_TXT, plyName);
		}

		if (PlayerPrefs.HasKey(Constants.PLY_EXP_TXT)){
			plyExp = PlayerPrefs.GetInt(Constants.PLY_EXP_TXT);
		}else{
            PlayerPrefs.SetInt(Constants.PLY_EXP_TXT, plyExp);
		}

        if (PlayerPrefs.HasKey(Constants.PLY_MODEL_TXT)){
			plySubModel = PlayerPrefs.GetInt(Constants.PLY_MODEL_TXT);
		}else{
            PlayerPrefs.SetInt(Constants.PLY_MODEL_TXT, plySubModel);
		}
		
        if (PlayerPrefs.HasKey(Constants.WATER_EFFECT)){
			water = PlayerPrefs.GetInt(Constants.WATER_EFFECT);
		}else{
            PlayerPrefs.SetInt(Constants.WATER_EFFECT, water);
		}

        if (PlayerPrefs.HasKey(Constants.PLY_TUT)){
			plyTut = PlayerPrefs.GetInt(Constants.PLY_TUT);
		}else{
            PlayerPrefs.SetInt(Constants.PLY_TUT, plyTut);
		}
	}

	public void SaveMissions(string save){
		plyMission = save;
		PlayerPrefs.SetString(Constants.PLY_MISSION, plyMission);	
	}
	
	/// <summary>
	/// The constructor never calls this, so plyMission stays empty until it runs.
	/// </summary>
	public void LoadMissions(){
		if (PlayerPrefs.HasKey(Constants.PLY_MISSION)){
			plyMission = PlayerPrefs.GetString(Constants.PLY_MISSION);
		}else{
			PlayerPrefs.SetString(Constants.PLY_MISSION, plyMission);
		}
	}
	
}
