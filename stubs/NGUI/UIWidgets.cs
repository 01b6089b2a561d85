// Stand-in for NGUI's rectangles (UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel, UIDrawCall, UIRoot): plain state plus anchoring.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		/// <summary>
		/// AnchorPoint has only relative and no absolute pixel offset as in NGUI, so OnAnchor puts
		/// each edge exactly at its fraction of the target.
		/// </summary>
		public float relative;
		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public AnchorPoint leftAnchor = new AnchorPoint(), rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(), topAnchor = new AnchorPoint(1f);

	public Transform cachedTransform { get { return transform; } }
	public abstract float alpha { get; set; }
	public abstract Vector3[] worldCorners { get; }
	public bool isAnchored { get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; } }

	public void UpdateAnchors() { if (isAnchored) OnAnchor(); }
	protected virtual void OnAnchor() { }
	protected virtual void Update() { UpdateAnchors(); }

	protected static float Side(AnchorPoint a, bool horizontal, Transform parent, float current)
	{
		if (a.target == null) return current;
		UIRect r = a.target.GetComponent<UIRect>();
		float v;
		if (r == null) { Vector3 p = ToLocal(parent, a.target.position); v = horizontal ? p.x : p.y; }
		else
		{
			Vector3[] c = r.worldCorners;
			Vector3 bl = ToLocal(parent, c[0]), tr = ToLocal(parent, c[2]);
			v = horizontal ? Mathf.Lerp(bl.x, tr.x, a.relative) : Mathf.Lerp(bl.y, tr.y, a.relative);
		}
		return v;
	}

	static Vector3 ToLocal(Transform parent, Vector3 world) { return parent != null ? parent.InverseTransformPoint(world) : world; }
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int width { get { return mWidth; } set { mWidth = Mathf.Max(2, value); } }
	public int height { get { return mHeight; } set { mHeight = Mathf.Max(2, value); } }
	/// <summary>
	/// Always the centre because no pivot can be set, unlike NGUI, where it follows the widget's
	/// pivot.
	/// </summary>
	public Vector2 pivotOffset { get { return new Vector2(0.5f, 0.5f); } }

	public UIPanel panel
	{
		get
		{
			UIPanel p = NGUITools.FindInParents<UIPanel>(gameObject);
			return p != null ? p : NGUITools.GetRoot(gameObject).AddComponent<UIPanel>();
		}
	}

	public override Vector3[] worldCorners
	{
		get
		{
			Vector2 pv = pivotOffset;
			float x0 = -pv.x * mWidth, y0 = -pv.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
			Transform t = cachedTransform;
			return new Vector3[] { t.TransformPoint(new Vector3(x0, y0, 0f)), t.TransformPoint(new Vector3(x0, y1, 0f)),
				t.TransformPoint(new Vector3(x1, y1, 0f)), t.TransformPoint(new Vector3(x1, y0, 0f)) };
		}
	}

	protected override void OnAnchor()
	{
		Transform t = cachedTransform, parent = t.parent;
		Vector3 pos = t.localPosition;
		Vector2 pv = pivotOffset;
		float lt = pos.x - pv.x * mWidth, bt = pos.y - pv.y * mHeight;
		float rt = lt + mWidth, tt = bt + mHeight;
		lt = Side(leftAnchor, true, parent, lt);
		rt = Side(rightAnchor, true, parent, rt);
		bt = Side(bottomAnchor, false, parent, bt);
		tt = Side(topAnchor, false, parent, tt);
		width = Mathf.FloorToInt(rt - lt + 0.5f);
		height = Mathf.FloorToInt(tt - bt + 0.5f);
		pos.x = Mathf.Lerp(lt, rt, pv.x);
		pos.y = Mathf.Lerp(bt, tt, pv.y);
		t.localPosition = pos;
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
	public string spriteName;
	[SerializeField] float mFillAmount = 1f;
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None = 0, SoftClip = 3 }
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public float width { get { return clipping != UIDrawCall.Clipping.None ? baseClipRegion.z : Screen.width; } }
	public float height { get { return clipping != UIDrawCall.Clipping.None ? baseClipRegion.w : Screen.height; } }

	public override Vector3[] worldCorners
	{
		get
		{
			float cx = 0f, cy = 0f, hw = width * 0.5f, hh = height * 0.5f;
			if (clipping != UIDrawCall.Clipping.None) { cx = clipOffset.x + baseClipRegion.x; cy = clipOffset.y + baseClipRegion.y; }
			Transform t = cachedTransform;
			return new Vector3[] { t.TransformPoint(new Vector3(cx - hw, cy - hh, 0f)), t.TransformPoint(new Vector3(cx - hw, cy + hh, 0f)),
				t.TransformPoint(new Vector3(cx + hw, cy + hh, 0f)), t.TransformPoint(new Vector3(cx + hw, cy - hh, 0f)) };
		}
	}
}

/// <summary>
/// Empty here, so nothing scales the UI to the screen as NGUI's UIRoot does.
/// </summary>
public class UIRoot : MonoBehaviour { }
