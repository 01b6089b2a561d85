using UnityEngine;

// A light that blips - animates its brightness, getting brighter and darker over time.
[RequireComponent(typeof(Light))]
public class LightBlip : MonoBehaviour {
	
	private	float			timer;
	private	Light			_light;
	
	public	Color			startColor			= Color.red;
	public	Color			endColor			= Color.white;
	public	float			startSize			= 2.0f;
	public	float 			endSize				= 5.0f;
	public	float			startIntensity		= 0.1f;
	public	float 			endIntensity		= 0.6f;
	public	float			blipFrequency		= 2.0f;
	public	bool			asyncBlip			= true;
	
	void Start() {
		_light			= light;
		_light.color	= startColor;
		_light.range	= startSize;
		_light.intensity= startIntensity;
		
		// if blips are asyncronous, random offset each one
		if(asyncBlip)
			timer += (Random.value * 100);
		
	}
	
	void Update () {
		
		// The timer grows without bound; only its sine is used, so its magnitude does not matter.
		timer				= timer + Time.deltaTime;
		// Maps sine from -1..1 to 0..1; one full blip lasts 2π / blipFrequency, about 3.14 s at 2.
		float	factor		= ( Mathf.Sin(timer * blipFrequency) + 1 ) * 0.5f;
		
		_light.color		= Color.Lerp( startColor,		endColor, factor );
		_light.range		= Mathf.Lerp( startSize,		endSize, factor );
		_light.intensity	= Mathf.Lerp( startIntensity,	endIntensity, factor );
	}
}
