/*
 * Drives the scene fog and the color of an underwater background material, in edit mode and play
 * mode, from a factor read each frame from a LightsManager on the same object. Enabling the
 * component raises the init flag, and the next Update runs Init. Init captures the current render
 * settings and material color into the structs, either as start values or as animated state. After
 * a successful Init, the setFog and setUnderWater flags act as one-shot triggers that push stored
 * values back. The anim flags make every frame blend start and end values by that shared factor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SceneColors : MonoBehaviour {
	[System.Serializable]
	public struct FogParams
	{
		/// <summary>
		/// Animated state that holds the last interpolated or captured values. SetFromAnim writes
		/// these back, and they are kept apart from the start and end endpoints.
		/// </summary>
		Color color;
		float _linearEnd;

		public Color colorStart;
		public Color colorEnd;

		public FogMode fogMode;
		float density;
		public float densityStart;
		public float densityEnd;
		public float linearStart;
		public float linearEnd;
		/// <summary>
		/// Endpoints for the linear fog end distance: x applies at f = 0 and y at f = 1. For
		/// example, x = 20, y = 100 and f = 0.25 give 40.
		/// </summary>
		public Vector2 linearEnd_from_to;

		public void SetAllFog()
		{
			RenderSettings.fogColor = colorStart;
			RenderSettings.fogMode = fogMode;
			RenderSettings.fogDensity = densityStart;
			RenderSettings.fogStartDistance = linearStart;
			RenderSettings.fogEndDistance = linearEnd;
		}

		public void GetFromOrg()
		{
			colorStart = RenderSettings.fogColor;
			fogMode = RenderSettings.fogMode;
			densityStart = RenderSettings.fogDensity;
			linearStart = RenderSettings.fogStartDistance;
			linearEnd = RenderSettings.fogEndDistance;
		}

		public void GetFromOrgAnim()
		{
			color = RenderSettings.fogColor;
			_linearEnd = RenderSettings.fogEndDistance;
			fogMode = RenderSettings.fogMode;
			density = RenderSettings.fogDensity;
			linearStart = RenderSettings.fogStartDistance;
		}

		public void LerpColorDensity(float f)
		{
			LerpColor(f);
			LerpDensity(f);
		}

		public void LerpColorLinearEnd(float f)
		{
			LerpColor(f);
			LerpLinearEnd(f);
		}

		public void LerpColor(float f)
		{
			color = Color.Lerp(colorStart, colorEnd, f);
			RenderSettings.fogColor = color;
		}

		public void LerpLinearEnd(float f)
		{
			_linearEnd = Mathf.Lerp(linearEnd_from_to.x, linearEnd_from_to.y, f);
			// Also overwrites linearEnd, so a later SetAllFog writes the animated end distance
			// instead of the captured one.
			linearEnd = _linearEnd;
			RenderSettings.fogEndDistance = _linearEnd;
		}

		public void LerpDensity(float f)
		{
			density = Mathf.Lerp(densityStart, densityEnd, f);
			RenderSettings.fogDensity = density;
		}

		public void SetFromAnim()
		{
			RenderSettings.fogColor = color;
			RenderSettings.fogMode = fogMode;
			RenderSettings.fogDensity = density;
			RenderSettings.fogStartDistance = linearStart;
			RenderSettings.fogEndDistance = _linearEnd;
		}
	}

	[System.Serializable]
	public struct CamParams
	{
		public Camera cam;
		Color color;
		public Color colorStart;
		public Color colorEnd;

		public void SetAllCam()
		{
			cam.backgroundColor = colorStart;
		}

		public void SetFromAnim()
		{
			cam.backgroundColor = color;
		}

		public void GetFromOrg()
		{
			colorStart = cam.backgroundColor;
		}

		public void GetFromOrgAnim()
		{
			color = cam.backgroundColor;
		}

		public void LerpColor(float f)
		{
			color = Color.Lerp(colorStart, colorEnd, f);
			cam.backgroundColor = color;
		}
	}

	[System.Serializable]
	public struct UnderWaterBG
	{
		public Material material;
		Color color;
		public Color colorStart;
		public Color colorEnd;

		public void SetAllBG()
		{
			material.color = colorStart;
		}

		public void SetFromAnim()
		{
			material.color = color;
		}

		public void GetFromOrg()
		{
			colorStart = material.color;
		}

		public void GetFromOrgAnim()
		{
			color = material.color;
		}

		public void LerpColor(float f)
		{
			color = Color.Lerp(colorStart, colorEnd, f);
			material.color = color;
		}
	}

	public UnderWaterBG underWaterBGParams;

	[HideInInspector, SerializeField]
	LightsManager.TransformPoints sharedPoints;
	public FogParams fogParams;

	public bool init;
	[HideInInspector, SerializeField]
	bool initSuccess;
	public bool setUnderWater;
	public bool animUnderWater;
	public bool setFog;
	public bool animFog;

	public GameObject DirectionalLight;

	float f = 1;

	void OnEnable()
	{
		init = true;
	}

	void Init()
	{
		init = false;
		// Requires a LightsManager on this GameObject, because GetComponent is used without a null
		// check before reading sharedPoints.
		sharedPoints = GetComponent<LightsManager>().sharedPoints;
		if( underWaterBGParams.material != null && sharedPoints != null )
		{
			initSuccess = true;
			Debug.Log("INIT Colors SUCCESS");
		}
		else
		{
			initSuccess = false;
			Debug.Log("INIT Colors FAIL");
		}
		if( initSuccess )
		{
			// The anim flags choose what gets captured: the start endpoints when not animating, or
			// the private animated state when animating.
			if( !animFog )
				fogParams.GetFromOrg();
			else
				fogParams.GetFromOrgAnim();

			if( !animUnderWater )
				underWaterBGParams.GetFromOrg();
			else
				underWaterBGParams.GetFromOrgAnim();
		}
	}
	
	void Update () {
		if( init )
		{
			Init();
		}
		if(initSuccess)
		{
			if( setFog )
			{
				// Cleared at once, so each time the flag is raised the values are pushed only
				// once.
				setFog = false;
				if( !animFog )
					fogParams.SetAllFog();
				else
					fogParams.SetFromAnim();
			}

			if( setUnderWater )
			{
				setUnderWater = false;
				if( !animUnderWater )
					underWaterBGParams.SetAllBG();
				else
					underWaterBGParams.SetFromAnim();
			}

			f = sharedPoints.f_y;

			if( animFog )
			{
				// Linear fog uses start and end distances and ignores density, so that mode blends
				// the end distance while the other modes blend density.
				if( fogParams.fogMode != FogMode.Linear )
					fogParams.LerpColorDensity(f);
				else
					fogParams.LerpColorLinearEnd(f);
			}

			if( animUnderWater )
			{
				underWaterBGParams.LerpColor(f);
			}
		}
	}
}
