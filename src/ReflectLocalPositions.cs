/*
 * Editor helper: ticking reposition mirrors each direct child's local position across the chosen
 * axes once, then clears the flag; doing it twice restores the positions.
 */
using UnityEngine;


[ExecuteInEditMode]
public class ReflectLocalPositions : MonoBehaviour
{

	public bool X = true;
	public bool Y;
	public bool Z;

	public bool reposition;

	void Update()
	{
		if (reposition)
		{
			reposition = false;
			Reflect();
		}
	}

	void Reflect()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			Vector3 p = transform.GetChild(i).localPosition;
			if (X) p.x *= -1;
			if (Y) p.y *= -1;
			if (Z) p.z *= -1;
			transform.GetChild(i).localPosition = p;
		}
	}
}
