using UnityEngine;

public class MoverShader : MonoBehaviour
{
	public enum CollisionMat
	{
		BGTexMover
	}

	// One material per CollisionMat value, in the enum's order.
	public Material[] materials;

	public Material GetCollisionMat(CollisionMat mat)
	{
		return materials[(int)mat];
	}
}
