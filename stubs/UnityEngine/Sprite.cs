// Stand-in for Unity's Sprite (UnityEngine): only its texture rectangle (a blank sprite is 512 x 512).
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Rect textureRect = new Rect(0f, 0f, 512f, 512f);
    }
}
