/*
 * Applies a full-screen image effect, in edit mode too, by blitting the camera image through a
 * material and passing offset, displacement strength, scale and smoothing as shader floats every
 * frame. The material is made lazily from the shader when none is assigned; with neither, the
 * image is copied unchanged. The effect turns itself off where image effects are unsupported.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CamWaterEffect : MonoBehaviour
{
	public Material renderMaterial;

	public Shader shader;

	public Vector2 offset = new Vector2(0.03f, 0.03f);

	public float strengthDisplace = 0.02f;

	public float scaleDisplace = 0.09f;

	public float smoothFactor = 1f;

	private Material material
	{
		get
		{
			if (renderMaterial == null && shader != null)
			{
				renderMaterial = new Material(shader);
			}
			return renderMaterial;
		}
	}

	private void Start()
	{
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}
		if (renderMaterial != null)
		{
			// Keeps the shader field matching an assigned material, so the lazy getter never has
			// to build one.
			shader = renderMaterial.shader;
		}
	}

	private void OnRenderImage(RenderTexture srcTex, RenderTexture dstTex)
	{
		Material mat = material;
		if (mat == null)
		{
			Graphics.Blit(srcTex, dstTex);
			return;
		}
		mat.SetFloat("_OffsetX", offset.x);
		mat.SetFloat("_OffsetY", offset.y);
		mat.SetFloat("_StrengthDisplace", strengthDisplace);
		mat.SetFloat("_ScaleDisplace", scaleDisplace);
		mat.SetFloat("_SmoothFactor", smoothFactor);
		Graphics.Blit(srcTex, dstTex, mat);
	}
}
