/*
 * Shows the medal sprite only when the current mission is complete, taking the name from the
 * picked side's half of SpriteNames.medals by the number of achieved objectives.
 */
using UnityEngine;

public class ShowMedal : MonoBehaviour
{

    public UISprite medal;

    void OnEnable()
    {

        if (medal == null)
        {
            medal = GetComponent<UISprite>();
        }

        if (Game_Resources.Instance == null)
            return;

        medal.enabled = Game_Resources.Instance.currentMission.isMissionComplete;

        int achievedObjectives = 0;

        foreach (bool o in Game_Resources.Instance.currentMission.objectives)
        {
            if (o)
            {
                ++achievedObjectives;
            }
        }

        achievedObjectives = Mathf.Max(1, achievedObjectives);

        // Example: with 6 names, side 1 and 2 objectives achieved, the index is 1*3 + 1 = 4; zero
        // achieved counts as 1.
        medal.spriteName = SpriteNames.medals[(int)Game_Resources.Instance.sidePicked * (SpriteNames.medals.Length / 2) + (achievedObjectives - 1)];

    }
}
