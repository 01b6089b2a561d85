/*
 * Shows the title, description and objectives of the selected mission for the picked side on the
 * mission screen. Awake fills each nation's arrays from container children named by a prefix plus
 * a 1-based index. OnEnable hides everything for both nations and shows only the missionNumber
 * entries of the nation at index sidePicked. OnDisable resets the current level to the main menu.
 * Awake runs before the first OnEnable, so the arrays are filled when Setup first reads them.
 */
using UnityEngine;
using System;

public class MissionScreenElements : MonoBehaviour
{
    /// <summary>
    /// Holds one nation's mission sprites, one slot per mission, with index 0 for mission 1; Hide
    /// and Show skip slots left null.
    /// </summary>
    [Serializable]
    public class NationElements
    {
        public GameObject szarfa;
        public GameObject[] titles = new GameObject[Game_Resources.MISSION_COUNT];
        public GameObject[] descriptions = new GameObject[Game_Resources.MISSION_COUNT];
        public GameObject[] objectives = new GameObject[Game_Resources.MISSION_COUNT];

        private void Hide(GameObject[] elements)
        {
            foreach (var e in elements)
            {
                if (e)
                    e.SetActive(false);
            }
        }

        private void Show(GameObject[] elements)
        {
            foreach (var e in elements)
            {
                if (e)
                    e.SetActive(true);
            }
        }

        public void HideAll()
        {

            Hide(titles);
            Hide(descriptions);
            Hide(objectives);
            // szarfa is used directly here and in ShowAll and ShowCurrent, so it must be assigned.
            szarfa.SetActive(false);

        }

        public void ShowAll()
        {
            Show(titles);
            Show(descriptions);
            Show(objectives);
            szarfa.SetActive(true);

        }

        public void ShowCurrent(int missionNum)
        {
            // missionNum is 1-based, so mission 3 reads index 2. Titles and objectives are indexed
            // without a range check, so the value must be from 1 to the array length.
            missionNum -= 1;
            GameObject sprite = null;

            sprite = titles[missionNum];
            if (sprite)
                sprite.SetActive(true);

            // If descriptions is too short, sprite still holds the title, and that title is simply
            // activated again.
            if (descriptions.Length > missionNum)
                sprite = descriptions[missionNum];
            if (sprite)
                sprite.SetActive(true);

            sprite = objectives[missionNum];
            if (sprite)
                sprite.SetActive(true);

            szarfa.SetActive(true);

        }
    }

    [Serializable]
    public struct Containers
    {
        public GameObject USA_Titles;
        public GameObject ZSRR_Titles;
        public GameObject USA_Descriptions;
        public GameObject ZSRR_Descriptions;
        public GameObject USA_Objectives;
        public GameObject ZSRR_Objectives;
    }

    public NationElements USA;
    public NationElements ZSRR;
    /// <summary>
    /// Built on first read from USA and ZSRR in that order, so sidePicked cast to int selects 0 for
    /// USA and 1 for ZSRR.
    /// </summary>
    public NationElements[] nations
    {
        get
        {
            if (null == _nations)
            {
                _nations = new NationElements[2] { USA, ZSRR };
            }

            return _nations;
        }
    }

    private NationElements[] _nations;

    [HideInInspector]
    public Sides sidePicked;

    public Containers containers;

    public int missionNumber = 1;

    private NationElements currentNation;




    void Awake()
    {
        Debug.Log("Attach Titles USA");
        // Titles
        AttachElements(USA.titles, containers.USA_Titles, "Title_");

        Debug.Log("Attach Titles ZSRR");
        AttachElements(ZSRR.titles, containers.ZSRR_Titles, "Title_");

        Debug.Log("Attach Descriptions USA");
        // Descriptions
        AttachElements(USA.descriptions, containers.USA_Descriptions, "description_");

        Debug.Log("Attach Descriptions ZSRR");
        AttachElements(ZSRR.descriptions, containers.ZSRR_Descriptions, "description_");

        Debug.Log("Attach Objectives USA");
        // Objectives
        AttachElements(USA.objectives, containers.USA_Objectives, "objectives_");

        Debug.Log("Attach Objectives ZSRR");
        AttachElements(ZSRR.objectives, containers.ZSRR_Objectives, "objectives_");
    }

    private void OnEnable()
    {
        Setup();
    }

    private void OnDisable()
    {
        LevelsLoader.currentLevel = Levels.Menu_Main;
    }


    private void AttachElements(GameObject[] attachTo, GameObject fromContainer, string byName)
    {
        if (fromContainer == null)
        {
            Debug.Log("fromContainer == null");
            return;
        }

        for (int i = 0; i < attachTo.Length; ++i)
        {
            // Child i+1 fills slot i; for example, prefix Title_ and i = 0 look for Title_1. A
            // missing child leaves the slot unchanged.
            Transform t = fromContainer.transform.FindChild(byName + (i + 1).ToString());
            if (t)
                attachTo[i] = t.gameObject;
        }
    }


    private void Setup()
    {
        USA.HideAll();
        ZSRR.HideAll();

        currentNation = nations[(int)sidePicked];
        currentNation.ShowCurrent(missionNumber);
    }

}
