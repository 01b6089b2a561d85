// Stand-in for Unity's TextAsset (UnityEngine): text given by the host.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text ?? ""; }
        public string text { get { return content; } }
    }
}
