using UnityEngine;

[ExecuteInEditMode]
public class RenderFx_ScreenColor : MonoBehaviour
{	
	public Material renderMaterial;
	
	public Shader shader;
	// Creates a private material used to the effect
	
	
	private Material material
	{			
		// If none is assigned, a material is created lazily from shader, and only that one is
		// destroyed on disable.
		get 
		{
			if(null == renderMaterial)
			{
				renderMaterial = new Material(shader);
				ownMaterial = true;
			}
			
			return renderMaterial;
		}
	}
	private bool ownMaterial;

	void Start () 
	{
        if (!SystemInfo.supportsImageEffects) {
            Debug.Log("1111111111");
            enabled = false;
            return;
        }

        // An assigned material's shader overrides the shader field.
        if(renderMaterial != null)   {
             Debug.Log("222222222");
            shader = renderMaterial.shader;
        }

        if (shader == null || !shader.isSupported) {
            Debug.Log("333333333333");
            enabled = false;
            return;
        }  	
	}

	void Update () 
    {       
	}
	
	void OnRenderImage(RenderTexture srcTex, RenderTexture dstTex) 
    {   
		// Without a shader the image is copied unchanged.
		if(shader != null)
		    Graphics.Blit(srcTex, dstTex, material);
        else
            Graphics.Blit(srcTex, dstTex);
    }

    void OnDisable() 
	{
		// A created material is destroyed on disable, so the accessor builds a new one from shader
		// when used again; an assigned one is kept.
		if(ownMaterial && renderMaterial)
			DestroyImmediate(renderMaterial);	
	}
	
}
