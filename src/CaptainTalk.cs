/*
 * Shows the captain briefing for the picked side and current mission, both read from
 * Game_Resources in Start. Fill sets the side's head sprite, keeps the one label chosen by side
 * and mission number, and destroys every other label in both arrays. When useLifeTime is set, the
 * whole object then destroys itself after lifeTime seconds.
 */
using System.Collections;
using UnityEngine;

public class CaptainTalk : MonoBehaviour
{
    //############################## Control ##############################

    public UISprite captainSprite;
    public Sides sidePicked;
    public GameObject[] USA_Labels;
    public GameObject[] ZSRR_Labels;

    public GameObject activeLabel;

    public Game_Resources.Mission mission;

    public float lifeTime = 5;
    public bool useLifeTime = true;

    void Awake()
    {
        if (captainSprite == null)
            captainSprite = transform.FindChild("Sprite-captain").GetComponent<UISprite>();
    }

    void Start()
    {
        sidePicked = Game_Resources.Instance.sidePicked;
        mission = Game_Resources.Instance.currentMission;
        Fill();

        if (useLifeTime)
            StartCoroutine(DoLifeTime(lifeTime));
    }

    void Fill()
    {
        //##captains
        captainSprite.spriteName = SpriteNames.captainHeads[(int)sidePicked];

        switch (sidePicked)
        {
            case Sides.USA:
                // missionNumber is 1-based, so mission 1 picks index 0; a value of 0 is also
                // clamped to index 0.
                activeLabel = USA_Labels[Mathf.Max(0, mission.missionNumber - 1)];
                break;

            case Sides.ZSRR:
                activeLabel = ZSRR_Labels[Mathf.Max(0, mission.missionNumber - 1)];
                break;
        }


        foreach (var lab in USA_Labels)
        {
            if (lab != activeLabel)
            {
                Destroy(lab); continue;
            }

            lab.SetActive(true);
        }

        foreach (var lab in ZSRR_Labels)
        {
            if (lab != activeLabel)
            {
                Destroy(lab); continue;
            }

            lab.SetActive(true);
        }

        // Emptied so the arrays no longer hold the destroyed labels.
        USA_Labels = new GameObject[] { };
        ZSRR_Labels = new GameObject[] { };
    }


    /// <summary>
    /// Runs once from Start and destroys this whole object, not just the label.
    /// </summary>
    private IEnumerator DoLifeTime(float time)
    {
        yield return new WaitForSeconds(time);

        Destroy(gameObject);
    }

}
