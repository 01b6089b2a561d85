/*
 * Shows a blocking message that stays until the player clicks it or presses the hardware button.
 * Start blocks the HUD, hides the options back button and subscribes ClickMessage. ClickMessage
 * raises ClickMsq, restores the time scale and schedules the object's removal.
 */
using UnityEngine;

public class MessageLogic : MonoBehaviour
{

    public delegate void Evt();

    public bool BlockHud = true;
    private GameObject blockClickHud;
    private GameObject btnOption;

    public event Evt ClickMsq;

    void Start()
    {
        GameObject hud = GameObject.FindGameObjectWithTag("Player+HUD");
        blockClickHud = hud.transform.FindChild("Main-HUD").transform.FindChild("BlockClicks").gameObject;
        if (BlockHud)
            blockClickHud.SetActive(true);
        btnOption = GameObject.FindGameObjectWithTag("Menu_WarScene").transform.FindChild("Btn_Back_options").gameObject;
        btnOption.SetActive(false);
        HardwareButtonService.AddListener(ClickMessage);

    }

    public void ClickMessage()
    {
        HardwareButtonService.RemoveListener(ClickMessage);
        GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>().PlayClickBtnSfx();
        Time.timeScale = 1;
        if (ClickMsq != null)
            ClickMsq();
        if (BlockHud)
            blockClickHud.SetActive(false);
        // Update counts this down, so the options button comes back and the object is destroyed on
        // the second Update after the click; until then Update keeps the button hidden.
        clean = 2;

    }

    int clean;
    void Update()
    {
        btnOption.SetActive(false);
        if (clean > 0)
            cleanInNextFrame();
    }

    void cleanInNextFrame()
    {
        clean--;
        if (clean <= 0)
        {
            btnOption.SetActive(true);
            Destroy(this.gameObject);
        }

    }
}
