/*
 * Shows a message object the first time a collider with a listed tag enters, toggles ActiveOther
 * and DeactiveOther, and can pause the game by setting Time.timeScale to 0. It subscribes
 * ClickNotify to the message's ClickMsq event. When that event fires, the after-click lists are
 * toggled and the trigger may destroy itself.
 */
using UnityEngine;

public class TriggerMessageInfo : MonoBehaviour
{
    public string[] tags;

    public MessageLogic ToActiveObject;
    public bool DestroySelf;
    public bool Pause;
    public GameObject[] ActiveOther, DeactiveOther, ActiveAfterClick, DeactiveAfterClick;
    /// <summary>
    /// Set on the first match, so later entries are ignored even if this object stays alive.
    /// </summary>
    bool wasTrigger;

    void OnTriggerEnter(Collider other)
    {
        foreach (var tag in tags)
        {
            if(!wasTrigger)
            if (other.CompareTag(tag))
            {
                wasTrigger = true;
                if (ToActiveObject != null)
                {
                    ToActiveObject.gameObject.SetActive(true);
                    ToActiveObject.ClickMsq += ClickNotify;
                }

              for(int i = 0; i<ActiveOther.Length; ++i)
                  ActiveOther[i].SetActive(true);

                for (int i = 0; i < DeactiveOther.Length; ++i)
                    DeactiveOther[i].SetActive(false);
                
                if (Pause)
                    Time.timeScale = 0.0f;
                   
                break;
            }
        }
    }
    public void ClickNotify()
    {
      for (int i = 0; i < ActiveAfterClick.Length; ++i)
          ActiveAfterClick[i].SetActive(true);

      for (int i = 0; i < DeactiveAfterClick.Length; ++i)
          DeactiveAfterClick[i].SetActive(false);
    
       if (DestroySelf)
        Destroy(gameObject);
    }

    /// <summary>
    /// Emptying ActiveAfterClick means a later ClickNotify only deactivates objects.
    /// </summary>
    public void ClearAfterClick()
    {
        ActiveAfterClick = new GameObject[0];     
    }
}
