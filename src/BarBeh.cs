/*
 * Shows a fraction as the bar sprite's fill, capped at 1; values below 0 pass through unchanged.
 */
using UnityEngine;

public class BarBeh : MonoBehaviour {
   
    public UILabel name;
    public UISprite bar;
	public void Refresh(float precent)
    {
        precent = Mathf.Min(1, precent);
        bar.fillAmount = precent;
    }
}
