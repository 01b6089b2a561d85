/*
 * While enabled, closes its own object on a hardware button event; Quit exits the application.
 */
using UnityEngine;

public class ExitLogic : MonoBehaviour
{
	void OnEnable()
	{
		HardwareButtonService.AddListener(Close);
	}

	void OnDisable()
	{
		HardwareButtonService.RemoveListener(Close);
	}

	public void Quit()
	{
		Application.Quit();
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
