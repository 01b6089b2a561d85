// Stand-in for Unity's Texture, RenderTexture and Graphics (UnityEngine): nothing is drawn; Blit does nothing.
namespace UnityEngine
{
    public class Texture : Object { }

    public class RenderTexture : Texture { }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
    }
}
