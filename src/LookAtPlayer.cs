/*
 * Places the object at an offset from the player each frame, and a mouse press inside a screen
 * region pushes that offset toward the click. The offset's z moves between two distances by the
 * player's depth, and the object shakes on hits. storedOffset is the rest offset that mouse
 * release restores; the z easing and resolution changes update it. While a shake runs, inShakeMode
 * stops Update from setting the position, so the coroutine owns it.
 */
using UnityEngine;
using System.Collections;

public class LookAtPlayer : MonoBehaviour, IPlayerDependent {

    public Vector3 offsetToPlayer = Vector3.zero;

    private Transform player;

    private Vector4 startParams = Vector4.zero;

    private bool inShakeMode = false;

    private Transform _transform;

    private Camera cam;
    private CamWaterEffect camWater;
    private Vector3 storedOffset;

    public float maxOffClick = 8f;

    /// <summary>
    /// Screen fractions as left, bottom, right and top; clicks outside them are ignored.
    /// </summary>
    private Vector4 clickBounds = new Vector4(0f, 0f, 1f, 1f);

    private float startZ = -5.9f;
    private float endZ = 20f;

	// Use this for initialization
	void Start () {
        _transform = transform;
        cam = Cameras.Instance.cam_Game;
        camWater = cam.GetComponent<CamWaterEffect>();

        startParams = new Vector4(camWater.offset.x, camWater.offset.y, camWater.scaleDisplace, camWater.smoothFactor);

        if (Game_Resources.Instance.currentMission.mode == GameModes.SINGLEPLAYER) {
            StartCoroutine(DoGetPlayer());
        }

        // Removed again in OnDestroy, since the static event would otherwise keep calling this
        // component.
        SetResolution.OnResChange += OnResChange;
        storedOffset = offsetToPlayer;
	}
	
    public void FillPlayer(Player player) {

        if (player == null) {
            Debug.LogError("Player is NULL");
            return;
        }
        this.player = player.transform;
    }

    private IEnumerator DoGetPlayer()   {
        
        while (Player.Instance == null)
            yield return null;
        player = Player.Instance.transform;
        _transform.position = player.position + offsetToPlayer;
    }

	// Update is called once per frame
	void Update () {

        if (player == null)
            return;

        if (!inShakeMode)   {
                _transform.position = player.position + offsetToPlayer;
        }

            if (Input.GetMouseButtonDown(0))     {

                // A press over a hovered UI object ends this Update early, which also skips the z
                // easing for that frame.
                if (UICamera.hoveredObject)
                    return;
                

                Vector3 mousePos = Input.mousePosition;
                float width = Screen.width;
                float height = Screen.height;
                if (mousePos.x > width * clickBounds.x && mousePos.x < width* clickBounds.z &&  mousePos.y > height* clickBounds.y && mousePos.y < height* clickBounds.w){

                    Vector3 playerScreenPoint = Camera.main.WorldToScreenPoint(Player.Instance.cachedTransform.position);
                    playerScreenPoint.z = 0f;

                    Vector3 offLoc = mousePos - playerScreenPoint;
             
                    // Distance from the player's screen point to the right screen edge and to the
                    // bottom click bound, used to scale the clamp limits.
                    Vector3 diff = new Vector3(width - playerScreenPoint.x, height * clickBounds.y - playerScreenPoint.y);
                 
                    
                    float maxOffX = maxOffClick * Camera.main.aspect;
                    // The limit grows with the click's share of that distance. maxOffClick 8 and
                    // aspect 1.5 give 12, so a click 250 px right of a player 500 px from the edge
                    // gets ratio 0.5 and a limit of 6, clamping 250 to 6.
                    maxOffX = Mathf.Lerp(0f, maxOffClick * Camera.main.aspect, Mathf.Abs(offLoc.x / diff.x));

                    float maxOffY = maxOffClick;
                    maxOffY = Mathf.Lerp(0f, maxOffClick, Mathf.Abs(offLoc.y / diff.y));
            
                    offLoc.x = Mathf.Clamp(offLoc.x, -maxOffX, maxOffX);
                    offLoc.y = Mathf.Clamp(offLoc.y, -maxOffY, maxOffY);
                    
                    offsetToPlayer = storedOffset + offLoc;

                }
            }
            if (Input.GetMouseButtonUp(0)) {
                offsetToPlayer = storedOffset;
            }

            if (player.position.y > -2f && offsetToPlayer.z != endZ)
            {

                // step = 1 - y / -2 for y between -2 and 0, snapped to 1 above 0.7 (y above -0.6);
                // at y = -1 the target z is halfway, 7.05. Copying into storedOffset keeps the
                // depth when a mouse release restores the offset.
                float step = 1f - Mathf.Min(1f, player.position.y / -2f);
                step = step > 0.7f ? 1f : step;

                if (offsetToPlayer.z > endZ - 0.2f)
                {
                    offsetToPlayer.z = endZ;
                }

                offsetToPlayer.z = Mathf.Lerp(offsetToPlayer.z, Mathf.Lerp(startZ, endZ, step), Time.deltaTime);
                storedOffset.z = offsetToPlayer.z;
            }
            else if (player.position.y <= -2f && offsetToPlayer.z != startZ) {

                // Below y = -2, z eases back to startZ and snaps to it within 0.2.
                offsetToPlayer.z = Mathf.Lerp(offsetToPlayer.z, startZ, Time.deltaTime);
                if (offsetToPlayer.z < startZ + 0.2f) {
                    offsetToPlayer.z = startZ;
                }
                storedOffset.z = offsetToPlayer.z;
            }
	}

    private void OnResChange()     {

        // Sets the bottom click bound and vertical offset per device; other devices keep their
        // values, and the result becomes the new rest offset.
        if (SetResolution.Instance.currAspect.device == SetResolution.Devices.iPhone) {
            clickBounds.y = 0.48f;
            offsetToPlayer.y = -7.96f;
        }
        else if(SetResolution.Instance.currAspect.device == SetResolution.Devices.iPad)     {
            clickBounds.y = 0.36f;
            offsetToPlayer.y = -6.6f;
        }
        storedOffset = offsetToPlayer;
    }

    //************************ SHAKE CAMERA WHEN PLAYER IS HIT ********************//
    private Coroutine shakeMethod;

    public void ShakeCamOnHit(float shakeTime, float minForce, float maxForce, float distFactor)        {

        shakeMethod = StartCoroutine(ShakeCoroutine(shakeTime, minForce, maxForce, distFactor, true));
    }

    public void StopShake()     {
       
    }

    private IEnumerator ShakeCoroutine(float shakeTime, float minForce, float maxForce, float distFactor, bool useShader = true)   {

        if (camWater == null || cam == null)
            useShader = false;

        float timer = 0f;
        bool isShaking = true;
        inShakeMode = true;

        // Inverted so a distFactor of 0 gives maxForce and the full shakeTime, and 1 gives
        // minForce and half of shakeTime.
        distFactor = 1f - distFactor;

        while (isShaking)   {

            timer += Time.deltaTime;

            // Each frame draws a fresh random jitter per axis on top of the current player offset.
            float rndX = Mathf.Lerp(minForce * Random.Range(1f, -1f), Random.Range(1f, -1f) * maxForce, distFactor);
            float rndY = Mathf.Lerp(minForce * Random.Range(1f, -1f), Random.Range(1f, -1f) * maxForce, distFactor);
            float rndZ = Mathf.Lerp(minForce * Random.Range(1f, -1f), Random.Range(1f, -1f) * maxForce, distFactor);

            _transform.position = player.position + offsetToPlayer + new Vector3(rndX, rndY, rndZ);

            if (timer >= Mathf.Lerp(shakeTime * 0.5f, shakeTime, distFactor))   {
                timer = 0f;
                isShaking = false;
            }

            yield return null;
        }

        bool isOrgPos = false;

        // After shaking, closes twice deltaTime of the gap per frame until within 0.1 squared
        // units, then snaps and waits a frame before handing position back to Update.
        while (!isOrgPos)   {

            if ((_transform.position - (player.position + offsetToPlayer)).sqrMagnitude > 0.1f) {
                _transform.position += (player.position + offsetToPlayer - _transform.position) * 2f * Time.deltaTime;
            }
            else {

                _transform.position = player.position + offsetToPlayer;
                isOrgPos = true;
            }

            yield return null;
        }

        yield return null;

        inShakeMode = false; 
    }

    private void SetWaterShader(Vector4 offset_displ_smooth)
    {
        camWater.offset = new Vector2(offset_displ_smooth.x, offset_displ_smooth.y);
        camWater.scaleDisplace = offset_displ_smooth.z;
        camWater.smoothFactor = offset_displ_smooth.w;
    }

    void OnDestroy()    {
        SetResolution.OnResChange -= OnResChange;
    }
}
