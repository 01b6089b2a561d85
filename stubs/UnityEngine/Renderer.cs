// Stand-in for Unity's Renderer, MeshRenderer and SpriteRenderer (UnityEngine): materials (instanced on first `material` access), sorting, bounds.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder;
        [SerializeField] Material[] mats = new Material[0];
        bool own;

        public Material material { get { Own(); return mats[0]; } set { First(value); own = true; } }
        public Material[] materials { get { Own(); return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); own = true; } }

        void First(Material m) { if (mats.Length == 0) mats = new Material[1]; mats[0] = m; }
        void Own()
        {
            if (mats.Length == 0) mats = new Material[1];
            if (own) return;
            own = true;
            for (int i = 0; i < mats.Length; i++)
                mats[i] = mats[i] == null ? new Material() : new Material(mats[i]) { name = mats[i].name + " (Instance)" };
        }

        // A unit box scaled by the transform; a TextMesh measures 0.5 x 1 characterSize per character.
        public Bounds bounds
        {
            get
            {
                // Rotation is ignored and the box is always centered on the transform position,
                // while Unity fits the world-space box around the actual mesh or sprite.
                Vector3 s = transform.lossyScale;
                s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
                TextMesh tm = GetComponent<TextMesh>();
                if (tm != null)
                {
                    string[] lines = (tm.text ?? "").Split('\n');
                    int w = 0;
                    foreach (string l in lines) w = Mathf.Max(w, l.Length);
                    s = new Vector3(w * 0.5f * tm.characterSize * s.x, lines.Length * tm.characterSize * s.y, 0f);
                }
                return new Bounds(transform.position, s);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
