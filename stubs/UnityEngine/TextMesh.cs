// Stand-in for Unity's TextMesh (UnityEngine): 3D text state; its MeshRenderer reports the text's bounds.
namespace UnityEngine
{
    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text = "";
        public float characterSize = 1f;
        public TextAnchor anchor;
    }
}
