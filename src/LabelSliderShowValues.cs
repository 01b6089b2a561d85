/*
 * Writes a slider's value as a whole number between MinVal and MaxVal into label. Without a label,
 * the component disables itself in Awake.
 */
using UnityEngine;

//Used in old ready room scene
[ExecuteInEditMode]
public class LabelSliderShowValues : MonoBehaviour {

    public UILabel label;
	public int MinVal;
    public int MaxVal = 7;

	// Use this for initialization
	void Awake () 
	{
        if (label == null)
        {
            Debug.Log(label == null);
            this.enabled = false;
        }
	}
	
	public void ShowIntegers()
    {
       if(UIProgressBar.current != null)
       {
		// For example, range 0..7 at 0.3 gives 2.1, which is shown as 2.
		int value  = Mathf.RoundToInt (Mathf.Lerp(MinVal,MaxVal, UIProgressBar.current.value) );
		label.text = value.ToString();
        }
    }
}
