/*
 * Colours the star for objective numObjective (1-based) white if the current mission achieved it,
 * otherwise half-transparent grey.
 */
using UnityEngine;

public class ShowObjectiveMark : MonoBehaviour
{

    public UISprite star;

    public int numObjective = 1;

    void OnEnable()
    {
        // With no Game_Resources instance, the star is left untouched.
        if (Game_Resources.Instance == null)
            return;

        if (star == null)
        {
            star = transform.FindChild("Sprite-star").GetComponent<UISprite>();
        }

        star.enabled = true;

        if (Game_Resources.Instance.currentMission.objectives[this.numObjective - 1])
        {
            star.color = Color.white;
        }
        else
        {
            star.color = new Color(
                Color.grey.r,
                Color.grey.g,
                Color.grey.b,
                0.5f
                );
        }

    }
}
