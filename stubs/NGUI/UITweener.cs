// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenColor, TweenPosition): animate a value from/to over duration seconds in Update.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;

	[NonSerialized] float mDuration;
	[NonSerialized] float mAmountPerDelta = 1000f;
	[NonSerialized] float mFactor;

	public float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * (mAmountPerDelta < 0f ? -1f : 1f);
			}
			return mAmountPerDelta;
		}
	}

	protected virtual void Start() { Advance(0f); }
	/// <summary>
	/// Always advances by unscaled time, while NGUI honours ignoreTimeScale.
	/// </summary>
	protected virtual void Update() { Advance(Time.unscaledDeltaTime); }

	void Advance(float delta)
	{
		float apd = amountPerDelta;
		if (duration == 0f) mFactor = apd > 0f ? 1f : 0f;
		else mFactor += apd * delta;
		if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			// Only disables itself here; NGUI would also fire the onFinished callbacks.
			enabled = false;
		}
		else Sample(mFactor);
	}

	/// <summary>
	/// Linear only: NGUI would first shape the factor through the tween's method and
	/// animationCurve.
	/// </summary>
	public void Sample(float factor) { OnUpdate(Mathf.Clamp01(factor)); }

	protected abstract void OnUpdate(float factor);

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
		Advance(0f);
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	[NonSerialized] UIRect mRect;

	UIRect rect
	{
		get
		{
			if (mRect == null) { mRect = GetComponent<UIRect>(); if (mRect == null) mRect = GetComponentInChildren<UIRect>(); }
			return mRect;
		}
	}

	public float value { get { return rect != null ? rect.alpha : 0f; } set { if (rect != null) rect.alpha = value; } }
	protected override void OnUpdate(float factor) { value = Mathf.Lerp(from, to, factor); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	public Color value { set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; } }

	protected override void OnUpdate(float factor) { value = Color.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	public Vector3 value { set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor) { value = Vector3.Lerp(from, to, factor); }
}
