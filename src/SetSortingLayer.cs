using UnityEngine;

[ExecuteInEditMode]
public class SetSortingLayer : MonoBehaviour 
{
	/// <summary>
	/// Order and LayerName are only stored; nothing in this class applies them.
	/// </summary>
	public   int     Order = 0;	
	public   string  LayerName  = "Default";	
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void SetOrder () 
	{
	}
}
