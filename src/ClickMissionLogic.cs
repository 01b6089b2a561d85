/*
 * When its icon is clicked, writes the chosen side, mission and level into Game_Resources, the
 * mission screen and LevelsLoader. It then asks the screen's ModelLoader to reload the mission's
 * ship model. Enable and Disable switch whether the icon can be clicked and recolor its label.
 */
using UnityEngine;

// This logic is used to fill MissionInfoScreen when user clicked on a icon

public class ClickMissionLogic : MonoBehaviour
{
    public MissionScreenElements missionScreenElements;
    public Sides side;
    public int missionNumber;
    private UILabel label;

    //Technicaly harcord order Levels<->Missions(icons)

    public Levels level;

    private void Awake()
    {
        if (label == null)
            label = GetComponentInChildren<UILabel>();
    }

    void OnClick()
    {
        if (missionScreenElements == null)
        {
            Debug.Log("missionScreenElements == null"); return;
        }

        // missionNumber is 1-based here, so mission 1 reads column 0.
        var mission = Game_Resources.Instance.Missions[(int)side, missionNumber - 1];
        Game_Resources.Instance.currentMission = mission;
        Game_Resources.Instance.sidePicked = side;
        missionScreenElements.sidePicked = side;
        missionScreenElements.missionNumber = missionNumber;
        // The chained assignment stores level both in the mission and as the level to load.
        LevelsLoader.currentLevel = mission.level = level;

        var comp = missionScreenElements.GetComponent<ModelLoader>();
        // shipType is cast straight to a prefab type, so the two enums must share their numbering.
        // Reload asks the loader to swap models.
        comp.currentModel = (PrefabsManager.PrefabTypes)mission.shipType;
        comp.Reload = true;

        Debug.Log("CLICK MISSION");
    }

    public void Enable(Color color)
    {
        // The label is looked up lazily here in case Awake has not run yet.
        if (label == null)
            label = GetComponentInChildren<UILabel>();

        label.color = color;
        collider.enabled = true;
        GetComponent<UIButton>().enabled = true;

    }

    public void Disable(Color color)
    {
        if (label == null)
            label = GetComponentInChildren<UILabel>();

        label.color = color;
        collider.enabled = false;
        GetComponent<UIButton>().enabled = false;
    }
}
