// Stand-in for NGUI's input controls (UIButton, UIToggle, UIProgressBar, UISlider, UIInput): click/change/submit event lists.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>
	/// Without a Collider, this stub counts the button as enabled; NGUI's UIButton needs an enabled
	/// Collider or Collider2D.
	/// </summary>
	public bool isEnabled { get { Collider c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); } }

	void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); } finally { current = null; }
	}

	internal static void HostReset() { current = null; }
}

public class UIToggle : MonoBehaviour
{
	static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[NonSerialized] bool mIsActive = true;
	[NonSerialized] bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set { if (!mStarted) startsActive = value; else if (group == 0 || value) Set(value); }
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick()
	{
		Collider c = GetComponent<Collider>();
		if (enabled && (c == null || c.enabled)) value = !value;
	}

	void Set(bool state)
	{
		if (mStarted && mIsActive == state) return;
		if (mStarted && group != 0 && state)
			foreach (UIToggle t in list.ToArray()) if (t != this && t.group == group) t.Set(false);
		mIsActive = state;
		if (!mStarted) startsActive = state;
		if (!mStarted || current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); } finally { current = null; }
	}

	internal static void HostReset() { current = null; list.Clear(); }
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			ForceUpdate();
			if (NGUITools.GetActive(this)) Notify();
		}
	}

	protected virtual void Start() { Notify(); }

	void Notify()
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); } finally { current = null; }
	}

	/// <summary>
	/// Empty in this stub; NGUI's UIProgressBar redraws its foreground and thumb for the new value
	/// here.
	/// </summary>
	public virtual void ForceUpdate() { }

	internal static void HostReset() { current = null; }
}

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	[SerializeField] protected string mValue = "";

	public string value { get { return mValue; } set { mValue = value ?? ""; if (label != null) label.text = mValue; } }

	public void Submit()
	{
		if (!NGUITools.GetActive(this) || current != null) return;
		current = this;
		try { EventDelegate.Execute(onSubmit); } finally { current = null; }
	}

	internal static void HostReset() { current = null; }
}
