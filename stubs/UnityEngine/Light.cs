// Stand-in for Unity's Light (UnityEngine): plain colour, intensity and range state.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f, range = 10f;
    }
}
