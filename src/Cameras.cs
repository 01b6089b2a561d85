using UnityEngine;

public class Cameras : MonoBehaviour 
{
	public Camera cam_Game;
	public Camera cam_HUD;
	public Camera cam_GUI;
    public Camera cam_Sonar;

	/// <summary>
	/// The instance is found lazily if read before Awake, which may find this same object. A second
	/// instance destroys its own game object.
	/// </summary>
	private static Cameras _Instance;
	public static Cameras Instance 
	{
		get 
		{
			if(_Instance == null)
				_Instance = FindObjectOfType<Cameras>();
			return _Instance;
		}
	}
	
	void Awake() 
	{
		if(_Instance == null)
			_Instance = this;
		else if(_Instance != this)
			DestroyImmediate(gameObject);
	}
}
