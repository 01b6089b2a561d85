/*
 * Raises a shared alert object while any ship part reports damage: each frame Update reads the
 * alarms flags, which the engine room's ship parts write, and switches alertGO on or off only when
 * the state actually changes.
 */
using UnityEngine;

public class HUD_BtnAlarmControl : MonoBehaviour
{
	/// <summary>
	/// Cached on first access by searching the scene, so the getter works even before this
	/// component runs Start.
	/// </summary>
	private static HUD_BtnAlarmControl _Instance = null;

	public GameObject alertGO;

	/// <summary>
	/// Static, so the on/off state is shared by every instance and survives this object; StartAlert
	/// and StopAlert compare against it to call SetActive only on a transition.
	/// </summary>
	public static bool isAlarmON = false;

	/// <summary>
	/// One flag per AlarmParts value, indexed by casting the enum, so the four slots line up with
	/// the engine room's four parts.
	/// </summary>
	public bool[] alarms = new bool[4];

	public static HUD_BtnAlarmControl Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = UnityEngine.Object.FindObjectOfType<HUD_BtnAlarmControl>();
			}
			return _Instance;
		}
	}

	private bool isShipDamaged
	{
		get
		{
			foreach (bool alarm in alarms)
			{
				if (alarm)
				{
					return true;
				}
			}
			return false;
		}
	}

	private void Start()
	{
		// Taking the object's current visibility first lets StopAlert hide an alert object that
		// starts active.
		isAlarmON = alertGO.activeSelf;
		StopAlert();
	}

	private void Update()
	{
		if (isShipDamaged)
		{
			StartAlert();
		}
		else
		{
			StopAlert();
		}
	}

	public void StartAlert()
	{
		if (!isAlarmON)
		{
			isAlarmON = true;
			alertGO.SetActive(true);
		}
	}

	public void StopAlert()
	{
		if (isAlarmON)
		{
			isAlarmON = false;
			alertGO.SetActive(false);
		}
	}
}
