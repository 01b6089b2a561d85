/*
 * Classifies the screen by aspect ratio whenever its size changes, then raises OnResChange.
 */
using UnityEngine;

public class SetResolution : MonoBehaviour
{
	public enum Devices
	{
		iPhone,
		iPad,
		Other
	}

	public class Aspect
	{
		public Devices device = Devices.Other;
	}

	public delegate void ResChange();
	public static event ResChange OnResChange;

	public static SetResolution Instance;

	public Aspect currAspect = new Aspect();
	private int width;
	private int height;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		Refresh();
	}

	void Update()
	{
		if (Screen.width != width || Screen.height != height)
			Refresh();
	}

	void Refresh()
	{
		width = Screen.width;
		height = Screen.height;
		// Long side over short side, so orientation does not matter, with a tolerance of 0.05:
		// 2048x1536 gives 1.333 (iPad), 960x640 gives 1.5 (iPhone), and 1920x1080 gives 1.778
		// (Other).
		float aspect = (float)Mathf.Max(width, height) / Mathf.Min(width, height);
		if (Mathf.Abs(aspect - 4f / 3f) < 0.05f)
			currAspect.device = Devices.iPad;
		else if (Mathf.Abs(aspect - 1.5f) < 0.05f)
			currAspect.device = Devices.iPhone;
		else
			currAspect.device = Devices.Other;
		if (OnResChange != null)
			OnResChange();
	}
}
