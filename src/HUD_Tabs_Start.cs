/*
 * On start, collects the four HUD tabs from HUD_Items and shows or hides each one according to its
 * enable flag. By default only the sonar tab is shown.
 */
using UnityEngine;

public class HUD_Tabs_Start : MonoBehaviour
{
	private IHUD_Tab sonarTab;

	private IHUD_Tab torpedoTab;

	private IHUD_Tab objectivesTab;

	private IHUD_Tab engineTab;

	public bool enableSonarTab = true;

	public bool enableTorpedoTab;

	public bool enableObjectivesTab;

	public bool enableEngineTab;

	private IHUD_Tab[] tabs = new IHUD_Tab[4];

	private void Start()
	{
		Debug.Log("Setup Tabs");
		tabs[0] = (sonarTab = HUD_Items.Instance.sonarTab);
		tabs[1] = (torpedoTab = HUD_Items.Instance.torpedoTab);
		tabs[2] = (objectivesTab = HUD_Items.Instance.objectivesTab);
		tabs[3] = (engineTab = HUD_Items.Instance.engineTab);
		// Flag order must match the tabs array above: sonar, torpedo, objectives, engine.
		bool[] showTab = new bool[4] { enableSonarTab, enableTorpedoTab, enableObjectivesTab, enableEngineTab };
		for (int i = 0; i < showTab.Length; i++)
		{
			// Each tab object is activated first, so tabs that hide by alpha or by their children
			// start from an active root.
			NGUITools.SetActive(tabs[i].gameObject, true);
			if (showTab[i])
			{
				tabs[i].ShowTab();
			}
			else
			{
				tabs[i].HideTab();
			}
		}
	}
}
