/*
 * Drives the camera's CamWaterEffect from the player's depth, fading displacement strength out as
 * the player nears the surface. It can also tween the strength or the offset, scale and smoothing
 * values. Start caches the effect's starting offset and strength as the values to return to. The
 * player comes from FillPlayer or, in single player, from polling Player.Instance.
 */
using UnityEngine;
using System.Collections;

public class ControlDisplace : MonoBehaviour, IPlayerDependent {

    public float MAX_OFF_X = 0.5f;
    public float MAX_OFF_Y = 0.5f;

    public Vector4 startParams = new Vector4(0.03f, 0.03f, 0.09f, 1f);
    public Vector4 maxParams = new Vector4(0.1f, 0.1f, 0.5f, 0.5f);

    private Player player;
    private Stering steering;
    private CamWaterEffect waterFX;

    private Vector2 storedOffset = Vector2.zero;
    private float storedStrength;

    private bool startUpdate;
    private WaterLevel waterLevel;

    private bool isTweenStarted;

    // Use this for initialization
    void Start () {

        waterFX = GetComponent<CamWaterEffect>();
        storedOffset = waterFX.offset;
        storedStrength = waterFX.strengthDisplace;

        waterLevel = WaterLevel.Instance;

        // Outside single player nothing polls, so the player must arrive through FillPlayer, and
        // steering stays unset.
        if (Game_Resources.Instance.currentMission.mode == GameModes.SINGLEPLAYER) {
            StartCoroutine(DoGetPlayer());
        }
	}

    public void FillPlayer(Player player) {
        
        if (player == null)
        {
            Debug.LogError("Player is NULL");
            return;
        }
        this.player = player;
    }

    private IEnumerator DoGetPlayer()   {

        while (player == null)  {
            player = Player.Instance;
            yield return null;
        }
        steering = player.steering;
        startUpdate = true;

        if (player.cachedTransform.position.y > -1f)
            waterFX.strengthDisplace = 0f;

    }

	// Update is called once per frame
	void Update () {

        if (player == null)
            return;

        //displace water when player is on the level of the water surface
        if (player.cachedTransform.position.y >= -3f ) 
            if (player.cachedTransform.position.y <= -1f)  {
                // Between y = -3 and -1 the strength falls linearly from the stored value to zero.
                // At y = -2 the lerp factor is 1 - (1 * 0.5) = 0.5, giving half the stored
                // strength; at -1 it is 1, giving zero.
                waterFX.strengthDisplace = Mathf.Lerp(storedStrength, 0f, 1f - (((-1f) - player.cachedTransform.position.y) * 0.5f));
         }
  
	}

    public void TweenDisplace(float startDisplace, float endDisplace, float time = 2)    {

        // Starting a tween stops every coroutine on this component, so only one tween drives the
        // effect at a time.
        StopAllCoroutines();
        StartCoroutine(DoTweenDisplace(waterFX, startDisplace, endDisplace, time));
    }

    private void TweenParams(CamWaterEffect waterFX, Vector4 start, Vector4 end, float time = 2)       {

        StopAllCoroutines();
        StartCoroutine(DoTweenPosition(waterFX, start, end, time));
    }

    /// <summary>
    /// Continues from the current strength instead of start, with the timer beginning at the
    /// fraction already covered. For example, start 0, end 1 and current 0.5 begin the timer at
    /// 0.5, and the strength eases from 0.5 to 1 while the timer climbs to time.
    /// </summary>
    private IEnumerator DoTweenDisplace(CamWaterEffect waterFX, float start, float end, float time = 2)
    {
        float curDisplace = waterFX.strengthDisplace;
        float timeScale = (curDisplace - start) / (end - start);
        start = curDisplace;
        
        float factor = 0f;
        float timer = 0f;
        timer = timeScale;
        
        while (timer < time)    {
            timer += Time.deltaTime;
            factor = timer / time;
            factor = Mathf.Clamp01(factor);
            
            curDisplace = Mathf.Lerp(start, end, factor);
            waterFX.strengthDisplace = curDisplace;
            
            yield return null;
        }

    }

    private IEnumerator DoTweenPosition(CamWaterEffect waterFX, Vector4 start, Vector4 end, float time = 2f)
    {
        Vector4 curParams = GetParams();
        float timeScale = (curParams - start).magnitude / (end - start).magnitude;


        start = curParams;

        float factor = 0f;
        float timer = 0f;

        while (timer < time)
        {
            timer += Time.deltaTime * (1f / timeScale);
            factor = timer / time;
            // The sine makes the factor rise from 0 to 1 at the halfway point and fall back to 0,
            // so offset and displacement scale move toward end and come back.
            factor = Mathf.Clamp01(Mathf.Sin(factor * Mathf.PI));

            curParams = Vector3.Lerp(start, end, factor);
            SetWaterShader(curParams);

            Debug.Log( Mathf.Sin(factor * Mathf.PI));
            yield return null;
        }
    }

    /// <summary>
    /// Packs x and y as the screen offset, z as displacement scale and w as smoothing factor;
    /// GetParams reads them back in the same order.
    /// </summary>
    private void SetWaterShader(Vector4 offset_displ_smooth)    {
        waterFX.offset = new Vector2(offset_displ_smooth.x, offset_displ_smooth.y);
        waterFX.scaleDisplace = offset_displ_smooth.z;
        waterFX.smoothFactor = offset_displ_smooth.w;
    }

    private Vector4 GetParams()     {
        return new Vector4(waterFX.offset.x, waterFX.offset.y, waterFX.scaleDisplace, waterFX.smoothFactor);
    }

    /// <summary>
    /// Shifts the effect offset in proportion to steering velocity, with a dead zone of ±0.1. At
    /// half of MaxSpeed on x with MAX_OFF_X 0.5, the offset is the stored x plus 0.25. Nothing
    /// happens until the player poll has cached steering.
    /// </summary>
    private void DisplaceOnPlayerMove()     {
        if (!startUpdate)
            return;

        if (steering.currentVelocity.x > 0.1f || steering.currentVelocity.x < -0.1f)
            waterFX.offset.x = storedOffset.x + (steering.currentVelocity.x / steering.MaxSpeed) * MAX_OFF_X;
        else
            waterFX.offset.x = storedOffset.x;

        if (steering.currentVelocity.y > 0.1f || steering.currentVelocity.y < -0.1f)
            waterFX.offset.y = storedOffset.y + (steering.currentVelocity.y / steering.MaxSpeed) * MAX_OFF_Y;
        else
            waterFX.offset.y = storedOffset.y;

        //displace water when player is on the level of the water surface
        if (player.cachedTransform.position.y > waterLevel.cachedTransf.position.y - 2f)   {
            if (waterFX.strengthDisplace != 0f) {
                waterFX.strengthDisplace = Mathf.Lerp(waterFX.strengthDisplace, 0f, Time.deltaTime);
                if (waterFX.strengthDisplace < 0.001f)
                    waterFX.strengthDisplace = 0f;
            }  
        }
        else if (waterFX.strengthDisplace != storedStrength) {
            waterFX.strengthDisplace = Mathf.Lerp(waterFX.strengthDisplace, storedStrength, Time.deltaTime);
            if (waterFX.strengthDisplace > storedStrength - 0.001f) {
                waterFX.strengthDisplace = storedStrength;
            }
        }
    }
}
