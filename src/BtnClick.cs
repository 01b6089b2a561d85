/*
 * Plays the click sound through the SndManager found by tag in Awake, so an object tagged
 * SndManager must exist by then.
 */
using UnityEngine;

public class BtnClick : MonoBehaviour {

    private SndManager man;
    void Awake()
    {
        man = GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>();
    }
    public void ClickSfx()
    {
        man.PlayClickBtnSfx();        
    }
}
