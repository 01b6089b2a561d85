// Stand-in for Unity's legacy GUITexture component (UnityEngine): plain state.
namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }
}
