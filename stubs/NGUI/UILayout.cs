// Stand-in for NGUI's layout helpers (UIGrid, UIScrollView, UIDragScrollView): grid cell layout and scrolling by moving the panel.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public bool repositionNow { set { if (value) enabled = true; } }

	void Start() { Reposition(); enabled = false; }
	void Update() { Reposition(); enabled = false; }

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			if (c.gameObject.activeSelf) list.Add(c);
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index >= 0 && index < list.Count ? list[index] : null;
	}

	/// <summary>
	/// Puts active children in one row, cellWidth apart; NGUI's UIGrid can also wrap them into
	/// lines and sort them, which this code cannot.
	/// </summary>
	public void Reposition()
	{
		int x = 0;
		foreach (Transform t in GetChildList()) t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
	}
}

public class UIScrollView : MonoBehaviour
{
	[NonSerialized] bool mInit;
	[NonSerialized] Vector3 mStartPos;
	[NonSerialized] Vector2 mStartOffset;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	void Awake() { Init(); }

	void Init()
	{
		if (mInit) return;
		mInit = true;
		mStartPos = transform.localPosition;
		if (panel != null) mStartOffset = panel.clipOffset;
	}

	public void MoveRelative(Vector3 relative)
	{
		Init();
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		Transform t = transform;
		MoveRelative(t.InverseTransformPoint(absolute) - t.InverseTransformPoint(Vector3.zero));
	}

	/// <summary>
	/// Restores the position recorded at Init, not NGUI's reset to the top-left of the content.
	/// </summary>
	public void ResetPosition()
	{
		Init();
		transform.localPosition = mStartPos;
		if (panel != null) panel.clipOffset = mStartOffset;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
