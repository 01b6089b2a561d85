/*
 * Runs the sonar map, a second camera that follows the player as a small HUD view and can switch
 * to a full-screen aiming mode. In full screen, the first Fire1 release picks a point and starts
 * ZoomIN, which passes through RESIZING to IN_ZOOM_MODE. There the second release fixes the aim's
 * x from the bouncing sonar target, and the third fixes y, fires a torpedo and closes the
 * container. Update keeps the zoom, the wave endpoints and, on request, the viewport in step with
 * the state, while LateUpdate moves the camera and counts clicks.
 */
using System.Collections;
using UnityEngine;

[ExecuteInEditMode]
public class SonarMapController : MonoBehaviour
{
    //############################## Control ##############################
    public enum SonarStates
    {
        /// <summary>
        /// Clicks are counted only in FULL_SCREEN and IN_ZOOM_MODE, never while RESIZING.
        /// </summary>
        MINI_MAP, FULL_SCREEN, RESIZING, IN_ZOOM_MODE
    }

    private Camera sonarCam;
    private GameObject sonarMap;
    public float aspect;
    /// <summary>
    /// The viewport is given in percent of the screen, 0..100, and is scaled by 0.01 whenever it is
    /// applied to the camera.
    /// </summary>
    public Rect dimensions;
    public bool updateSize;
    public Transform startSonarLevelPos; //wave start
    public Transform endSonarLevelPos;  //wave end
    public Transform LineAim_V;
    public Transform LineAim_H;

    private Rect dim_HUD;
    private Rect dim_FULLSCREEN;
    private Transform camTransform;

    private Transform player;

    public SonarStates sonarState;
    private MapFollowShader mapFollow;
    private Transform startWavePos;
    private Transform endWavePos;
    private Camera mainCam;
    private PlayerShooting playerShooting;
    /// <summary>
    /// Holds MapFollowShader's MaxSpeed from Start, which is restored when the sonar leaves zoom
    /// mode.
    /// </summary>
    private float orgSpeed;
    public GameObject BG;
    
    /// <summary>
    /// Counts Fire1 releases since entering full screen: 1 starts the zoom, 2 fixes x, and 3 fixes
    /// y and fires. Both mode switches reset it to 0.
    /// </summary>
    private int clicks = 0;
    
    public float ZoomCurrent = 100;
    public float ZoomMax = 800;
    public float ZoomHUD = 100;
    public float ZoomInFULL = 120;
    
    public bool orthographic = true; 

    private Vector3 aimPosition = Vector3.zero;
    private Vector3 mapOffset = Vector3.zero;
    private Vector3 newAimPos = Vector3.zero;

    void Start()
    {
        if (BG == null)
            BG = transform.FindChild("BG").gameObject;

        HideAimLines();

        mainCam = Camera.main;

        sonarMap = GameData.Instance.getSonarMap;
        sonarCam = sonarMap.camera;
        ZoomCurrent = ZoomHUD;
        sonarCam.orthographicSize = ZoomCurrent;
        aspect = sonarCam.aspect;
        orthographic = sonarCam.isOrthoGraphic;
        // Converts percent to viewport units, so dimensions (70, 0, 30, 30) becomes the rect (0.7,
        // 0, 0.3, 0.3).
        sonarCam.rect = new Rect(dimensions.x * .01f, dimensions.y * .01f, dimensions.width * .01f, dimensions.height * .01f);

        dim_FULLSCREEN = new Rect(0, 0, 100, 100);
        // The inspector's dimensions are kept as the HUD size that SetHUDSonar restores.
        dim_HUD = dimensions;

        camTransform = sonarCam.transform;

        mapFollow = sonarMap.GetComponent<MapFollowShader>();

        mapOffset = mapFollow.sonarLevelOffset;

        startWavePos = mapFollow.startSonarPos;
        endWavePos = mapFollow.endSonarPos;

        aspect = sonarCam.pixelRect.width/sonarCam.pixelRect.height;
        
        orgSpeed = mapFollow.MaxSpeed;

        StartCoroutine(DoGetPlayer());
    }

    /// <summary>
    /// Polls once per frame until Player.Instance exists. Until then player stays null and
    /// LateUpdate uses a fixed fallback position.
    /// </summary>
    IEnumerator DoGetPlayer()
    {
        while (Player.Instance == null)
            yield return null;

        player = Player.Instance.transform;

        playerShooting = Player.Instance.playerShooting;
    }

    void Update()
    {
        // Reapplied every frame so that zoom changes, such as those made by ZoomIN, take effect.
        sonarCam.orthographicSize = ZoomCurrent;
        sonarCam.isOrthoGraphic = orthographic;

        #region pos
        if (sonarState == SonarStates.MINI_MAP || sonarState == SonarStates.FULL_SCREEN || sonarState == SonarStates.RESIZING)
        {
            // Places the wave start at the view's top-left and its end at the bottom-right.
            // Outside zoom mode the distance is ZoomCurrent + 100, so with zoom 100 the points lie
            // at (-aspect, 1) * 200, twice as far out as the visible corners.
            Vector3 offset = new Vector3( - aspect , 1, 0) * (200 + ZoomCurrent-100);
            startWavePos.position = camTransform.position + offset;
            Vector3 offest2 = new Vector3(aspect , -1, 0) * (200 + ZoomCurrent-100);
            endWavePos.position = camTransform.position + offest2;
        }
        else
        {

            // In zoom mode the points sit exactly on the visible corners, since an orthographic
            // view spans aspect*ZoomCurrent sideways and ZoomCurrent vertically from its centre.
            Vector3 offset = new Vector3( - aspect , 1, 0) * ZoomCurrent; //current width of sonar
            startWavePos.position = camTransform.position + offset;
            Vector3 offest2 = new Vector3(aspect , -1, 0) * ZoomCurrent; //current width of sonar
            endWavePos.position = camTransform.position + offest2;
        }
        #endregion
        
        if (updateSize)
        {
            sonarCam.rect = new Rect(dimensions.x * .01f, dimensions.y * .01f, dimensions.width * .01f, dimensions.height * .01f);
            // After the rect changes, the aspect is recomputed and passed to the background and to
            // the parent MoverShader's material as _TexRatio.
            aspect = sonarCam.pixelRect.width / sonarCam.pixelRect.height;

            BG.GetComponent<StretchToCamera>().OnRezChange();

            var mover = GetComponentInParent<MoverShader>();
            mover.GetCollisionMat(MoverShader.CollisionMat.BGTexMover).SetFloat("_TexRatio", aspect);
            // Cleared so each resize request runs only once.
            updateSize = false;
        }
    }

    void LateUpdate()
    {

        // In the mini map the camera is locked every frame to the player plus mapOffset, or to
        // (-184, -5, 0) while no player has been found.
        if (sonarState == SonarStates.MINI_MAP)
        {
            aimPosition = player ? player.position : new Vector3(-184, -5, 0);
            camTransform.position = aimPosition + mapOffset;
        }
        else if (sonarState == SonarStates.FULL_SCREEN)
        {
            // Until the first click, the target keeps following the player.
            if (clicks == 0)
                aimPosition = player ? player.position + mapOffset : new Vector3(-184, -5, 0) + mapOffset;

            if (Input.GetButtonUp("Fire1"))
            {
                clicks++;
                Debug.Log("Click In FULL");
                if (clicks == 1)
                {
                    //zoom,done in zoominFULL	
                    aimPosition = sonarCam.ScreenToWorldPoint(Input.mousePosition);
                    // The clicked point keeps the camera's z, so only x and y move.
                    aimPosition.z = camTransform.position.z;
                    StartCoroutine(ZoomIN());
                }
            }

            // Eases toward the target by the remaining distance times deltaTime each frame,
            // stopping once the squared distance is 0.05 or less.
            if ((aimPosition - camTransform.position).sqrMagnitude > 0.05f)
                camTransform.position += (aimPosition - camTransform.position) * Time.deltaTime * 1;

        }
        else if (sonarState == SonarStates.RESIZING)
        {
            // Uses the same easing at twice the rate and snaps onto the target when close.
            if ((aimPosition - camTransform.position).sqrMagnitude > 0.05f)
                camTransform.position += (aimPosition - camTransform.position) * Time.deltaTime * 2;
            else
                camTransform.position = aimPosition;
        }
        else if (sonarState == SonarStates.IN_ZOOM_MODE)
        {
            if (Input.GetButtonUp("Fire1"))
            {
                clicks++;

                if (clicks == 2)
                {
                    // The second release locks x at the horizontally bouncing target, switches the
                    // target to bounce vertically and shows the vertical aim line.
                    newAimPos.x = mapFollow.target.position.x;
                    newAimPos.z = camTransform.position.z;
                    mapFollow.currentMove = MapFollowShader.SonarMoves.BOUNCE_VERTICAL;
                    LineAim_V.position = new Vector3(mapFollow.target.position.x, LineAim_V.position.y, 10);
                    LineAim_V.gameObject.SetActive(true);
                }

                if (clicks == 3)
                {
                    // The third release locks y, so the aim combines x and y taken on two separate
                    // clicks.
                    newAimPos.y = mapFollow.target.position.y;
                    if (playerShooting)
                    {
                        // Subtracting mapOffset turns the sonar-space point back into world space.
                        // Offline it fires directly; otherwise it goes through a buffered RPC to
                        // all peers.
                        if (Network.peerType == NetworkPeerType.Disconnected)
                            playerShooting.FireTorpedo(new Vector3(newAimPos.x, newAimPos.y, player.position.z) - mapOffset);
                        else
                        {
                            playerShooting.networkView.RPC("FireTorpedo", RPCMode.AllBuffered, new Vector3(newAimPos.x, newAimPos.y, player.position.z) - mapOffset);
                        }                       
                    }

                    LineAim_H.position = new Vector3(LineAim_H.position.x, mapFollow.target.position.y, 10);
                    LineAim_H.gameObject.SetActive(true);

                    // The container closes 0.2 s later, so the horizontal line shows briefly.
                    // Invoke finds the method by its name string.
                    Invoke("CloseSonarContainer", .2f);
                }
            }            
        }
    }

    public void CloseSonarContainer()
    {
        HUD_Items.Instance.blockClicks.SetActive(false);
        HUD_Items.Instance.sonarMapConrainer.SetActive(false);
    }

    public void OpenSonarContainer()
    {
        HUD_Items.Instance.blockClicks.SetActive(false);

        // The container is shown again only when the sonar tab button is on.
        if (HUD_TabButtons.Instance.btnSonar.value)
            HUD_Items.Instance.sonarMapConrainer.SetActive(true);
    }

    public void SetFullScreenSonar()
    {
        mapFollow.SetTargetBeyond();
        // Requires player to be found already, since player.position is read here.
        aimPosition = player.position + mapOffset;
        aimPosition.z = camTransform.position.z; //added later to test out

        dimensions = dim_FULLSCREEN;

        //hide all HUD elements
        MainHUDContoller.CloseAllHUD();

        sonarState = SonarStates.FULL_SCREEN;
        
        ZoomCurrent = ZoomInFULL;
        clicks = 0;
        // The main camera stays off during full screen, and SetHUDSonar turns it back on.
        mainCam.enabled = false;

        HideAimLines();

        mapFollow.currentMove = MapFollowShader.SonarMoves.STOP;
        updateSize = true;
    }

    public void SetHUDSonar()
    {
        Debug.LogError("SetHUDSonar");
        dimensions = dim_HUD;

        //show all HUD elements
        MainHUDContoller.OpenAllHUD();
        ZoomCurrent = ZoomHUD;
        sonarState = SonarStates.MINI_MAP;
        clicks = 0;
        mainCam.enabled = true;

        mapFollow.currentMove = MapFollowShader.SonarMoves.HORIZONTAL;
        SetSonarInNormalMode();
        // Aim lines from the last shot stay visible for 4 s before they are hidden.
        Invoke("HideAimLines", 4f);

        updateSize = true;
    }

    IEnumerator ZoomIN()
    {
        sonarState = SonarStates.RESIZING;
        while (sonarState != SonarStates.IN_ZOOM_MODE)
        {
            // Each frame steps ZoomCurrent by (ZoomMax - ZoomCurrent - 4) * deltaTime. When it is
            // at or below ZoomMax it is set to ZoomMax and the state changes, so going from 120
            // toward 800 this happens on the first frame.
            ZoomCurrent += (-4f + (ZoomMax - ZoomCurrent)) * Time.deltaTime;

            if (ZoomCurrent <= ZoomMax)
            {
                ZoomCurrent = ZoomMax;
                sonarState = SonarStates.IN_ZOOM_MODE;
                mapFollow.currentMove = MapFollowShader.SonarMoves.BOUNCE_HORIZONTAL;
            }

            yield return null;
        }
        // Runs on the frame after the state becomes IN_ZOOM_MODE.
        SetSonarInZoomMode();
        yield return null;
    }

    void SetSonarInZoomMode()
    {
        mapFollow.target.position = mapFollow.startSonarPos.position;

        // Zoom mode narrows the sonar to range 10 and speed 50. SetSonarInNormalMode restores
        // range 80 and the speed saved in Start.
        mapFollow.rangeSonar = 10;
        mapFollow.MaxSpeed = 50;

        mapFollow.SetTargetAtStartPos();
    }

    void SetSonarInNormalMode()
    {
        //wave settings
        mapFollow.target.position = mapFollow.startSonarPos.position;
        mapFollow.rangeSonar = 80;
        mapFollow.MaxSpeed = orgSpeed;
        mapFollow.SetTargetAtStartPos();
        
        mapFollow.enabled = true;
    }

    void HideAimLines()
    {
        LineAim_H.gameObject.SetActive(false);
        LineAim_V.gameObject.SetActive(false);
    }
}
