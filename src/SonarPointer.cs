/*
 * Draws a pulsing sprite blip on the sonar map for this object. Start spawns the sprite from
 * spritePref at this position plus the map's sonarLevelOffset and parents it here. Each Update
 * while visible places it at that offset again with z 10 and no rotation, and pulses its alpha.
 */
using UnityEngine;

public class SonarPointer : MonoBehaviour
{
    public Transform spritePref;

    public MapFollowShader mapFollow;
    private Transform spriteTrans;
    private Transform _transform;

    private SpriteRenderer spriteRenderer;
    private GameObject spriteGO;
    public Color color = Color.white;
    public float scale = 3;
    private Vector3 newPos = Vector3.zero;
    private float timer;
    public float blipFrequency = 2;
    /// <summary>
    /// At 0 the alpha stays steady; at 0.6 with a color alpha of 1, the alpha pulses between 0.4
    /// and 1.
    /// </summary>
    public float blipStrength01 = 0.6f;
    public bool visible = true;
    public bool asyncBlip = true;
    private bool m_visible = false;

    public int orderInLayer = 1;

    void Start()
    {
        if (mapFollow == null)
        {
            mapFollow = HUD_Items.Instance.sonarMapController.GetComponent<MapFollowShader>();
        }

        spriteTrans = Instantiate(spritePref, transform.position + mapFollow.sonarLevelOffset, Quaternion.identity) as Transform;
        spriteGO = spriteTrans.gameObject;
        _transform = this.transform;

        spriteTrans.localScale = new Vector3(scale, scale, 1);

        spriteRenderer = spriteTrans.GetComponent<SpriteRenderer>();
        spriteRenderer.color = color;
        spriteTrans.parent = _transform;

        spriteGO.SetActive(visible);

        spriteRenderer.sortingOrder = orderInLayer;

        if (asyncBlip)
            timer += Random.value * 100;
    }

    void Update()
    {
        // visible is applied only when it changes, so SonarEnable takes effect on the next Update.
        if (m_visible != visible)
        {
            m_visible = visible;
            spriteGO.SetActive(visible);
        }

        if (!m_visible)
            return;

        timer += Time.deltaTime;
        newPos = _transform.position + mapFollow.sonarLevelOffset;
        newPos.z = 10;
        spriteTrans.position = newPos;
        // Reset every frame so the blip is never rotated along with its parent.
        spriteTrans.rotation = Quaternion.identity;

        Color newColor = spriteRenderer.color;
        newColor.a = color.a * (1 - blipStrength01) + color.a * ((Mathf.Sin(timer * blipFrequency) + 1) * .5f * blipStrength01);

        spriteRenderer.color = newColor;
        spriteTrans.localScale = new Vector3(scale, scale, 1);
    }

    public void ChangeColor(Color newColor)
    {
        color = newColor;
        if (spriteRenderer != null)
            spriteRenderer.color = newColor;
    }

    public Color GetColor3()
    {
        if (spriteRenderer == null)
            return Color.green;
        // Drops the sprite's alpha, since the three-argument Color has alpha 1. Before Start has
        // run, this returns green.
        return new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b);
    }

    public void SonarEnable(bool e)
    {
        visible = e;
    }
}
