/*
 * On click, shows every object in activate and then hides every object in deactivate, so an object
 * listed in both ends up hidden.
 */
using UnityEngine;

public class ClickSetActive : MonoBehaviour
{
    public GameObject[] activate;
    public GameObject[] deactivate;

    public void OnClick()
    {
        for (int i = 0; i < activate.Length; ++i)
            NGUITools.SetActive(activate[i], true);
        for (int i = 0; i < deactivate.Length; ++i)
            NGUITools.SetActive(deactivate[i], false);
  }

  private void OnEnable()
  {
  }

  private void OnDisable()
  {
  }
   
}
