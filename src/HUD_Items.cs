/*
 * Central lookup for the HUD's panels, toggles and sliders. In Awake it also finds the torpedo
 * timer and sonar map by tag and child name, and switches the main camera's water effect on or off
 * from the saved setting. Other HUD scripts reach their panels through Instance.
 */
using UnityEngine;

public class HUD_Items : MonoBehaviour
{
	public UIToggle flaresToggle;

	public UIToggle fireToggle;

	public GameObject sonarMapConrainer;

	public SonarMapController sonarMapController;

	public GameObject blockClicks;

	public HUD_BtnAlarmControl alarm;

	public HUD_TabButtons tabButtons;

	public HUD_BtnFlares btn_Flares;

	public GameObject container_BG;

	public TorpedoTimer torpedoTimer;

	public HUD_SonarTab sonarTab;

	public HUD_TorpedoTab torpedoTab;

	public HUD_ObjectivesTab objectivesTab;

	public HUD_EngineRoom engineTab;

	public UISlider setSpeedX;

	public UISlider setSpeedY;

	private static HUD_Items _Instance;

	public static HUD_Items Instance
	{
		get
		{
			if (_Instance == null)
			{
				// Falls back to a scene search when Awake has not yet run; in Awake only the first
				// instance registers itself.
				_Instance = Object.FindObjectOfType<HUD_Items>();
			}
			return _Instance;
		}
	}

	private void Awake()
	{
		// Needs objects tagged Menu_WarScene and SonarMap with those exact child names to exist
		// when this wakes.
		torpedoTimer = GameObject.FindGameObjectWithTag("Menu_WarScene").transform.FindChild("torpedoLabels").GetComponent<TorpedoTimer>();
		sonarMapConrainer = GameObject.FindGameObjectWithTag("SonarMap");
		sonarMapController = sonarMapConrainer.transform.FindChild("Camera-Sonar-Map").GetComponent<SonarMapController>();
		if (_Instance == null)
		{
			_Instance = this;
		}
		// A stored value of exactly 1 enables the effect; any other value disables it.
		if (SaveSingleton.Instance.water == 1)
		{
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CamWaterEffect>().enabled = true;
		}
		else
		{
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CamWaterEffect>().enabled = false;
		}
	}
}
