/*
 * Applies its activate and deactivate lists when the component is enabled, disabled or both, as
 * its flags say; both events act the same way. MenuManager enables one of two of these to choose
 * the starting menu layout.
 */
using UnityEngine;

public class SetActiveOnEnable : MonoBehaviour 
{

	public GameObject[] activate;
	public GameObject[] deactivate;
	public bool onEnable = true;
	public bool onDisable = false;

	void OnEnable()
	{


		if (onEnable)
		{
			for (int i = 0; i < activate.Length; ++i)
			{
				NGUITools.SetActive(activate[i], true);
			}

			for (int i = 0; i < deactivate.Length; ++i)
			{
				NGUITools.SetActive(deactivate[i], false);
			}
		}
	}

	void OnDisable()
	{
		if (onDisable)
		{
			for (int i = 0; i < activate.Length; ++i)
			{
				NGUITools.SetActive(activate[i], true);
			}
			for (int i = 0; i < deactivate.Length; ++i)
			{
				NGUITools.SetActive(deactivate[i], false);
			}
		}
	}

    public void ForceDispatch()
    {
        if (onEnable)
            OnEnable();
        else if (onDisable)
            OnDisable();
        
    }

}
