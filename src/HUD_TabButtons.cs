/*
 * Finds the four HUD tab toggles, using the children named btnSonar, btnTorpedo, btnManage and
 * btnObjectives for any toggle not set in the inspector, and exposes the first instance through
 * Instance.
 */
using UnityEngine;

public class HUD_TabButtons : MonoBehaviour
{
	public UIToggle btnSonar;

	public UIToggle btnTorpedo;

	public UIToggle btnManage;

	public UIToggle btnObjectives;

	public static HUD_TabButtons Instance;

	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		if (!btnSonar)
		{
			btnSonar = transform.FindChild("btnSonar").GetComponent<UIToggle>();
		}
		if (!btnTorpedo)
		{
			btnTorpedo = transform.FindChild("btnTorpedo").GetComponent<UIToggle>();
		}
		if (!btnManage)
		{
			btnManage = transform.FindChild("btnManage").GetComponent<UIToggle>();
		}
		if (!btnObjectives)
		{
			btnObjectives = transform.FindChild("btnObjectives").GetComponent<UIToggle>();
		}
	}
}
