/*
 * Toggles the StatsContainer score panels after playing a click sound, keeping the open state in
 * statsOpen.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class StatsMenu : MonoBehaviour
{
    public StatsContainer Container;

    private bool statsOpen;

	public void OpenCloseStats()
	{
		GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>().PlayClickBtnSfx();
        if (statsOpen)
        {
            statsOpen = false;
            Container.Show(statsOpen);
        }
        else
        {
            statsOpen = true;
            Container.Show(statsOpen);
        }
    }

    public void CloseStats()
    {
        // When already closed, Show is not called again.
        if (!statsOpen)
            return;

        statsOpen = false;
        Container.Show(statsOpen);
    }
}
