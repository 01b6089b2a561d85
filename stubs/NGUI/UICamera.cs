// Stand-in for NGUI's UICamera: the UI event camera component; Notify sends a UI event message, the statics are plain state.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum EventType { UI_3D, UI_2D }
	public enum ClickNotification { None }

	public class MouseOrTouch
	{
		public ClickNotification clickNotification;
	}

	public EventType eventType = EventType.UI_3D;
	public static GameObject hoveredObject;
	public static MouseOrTouch currentTouch = new MouseOrTouch();

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (NGUITools.GetActive(go)) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	internal static void HostReset() { hoveredObject = null; currentTouch = new MouseOrTouch(); }
}
