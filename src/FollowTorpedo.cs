/*
 * Follows a torpedo set through SetParams while CameraManager has this component enabled. It eases
 * toward the target's last known position plus an offset that grows from start_offset to
 * end_offset over two seconds. A click hands control back to CameraManager in RETURN_TO_PLAYER.
 * Enabling or disabling this component calls the HUD tween with true or false.
 */
using UnityEngine;

public class FollowTorpedo : MonoBehaviour {

    [HideInInspector]
    public bool BlockBackToPlayer;
    [HideInInspector]
    public Transform lookAt;
    [HideInInspector]
    public Vector3 offset = Vector3.zero;
    public Vector3 start_offset = Vector3.zero;
    public Vector3 end_offset = Vector3.zero;
    public float smooth = 1.0f;
    

    private Transform _transform;

    private Vector3 lastPos = Vector3.zero;

    private bool returnOnClick;
    private float timer;

    // Use this for initialization
    void Start () {

        _transform = transform;
        offset = start_offset;
    }

    void Update()   {

        if (BlockBackToPlayer)
            return;

        if (returnOnClick)
        {
            if (Input.GetButton("Fire1"))
            {
                CameraManager.Instance.SetCurrentState(CameraManager.CamStates.RETURN_TO_PLAYER);
            }
        }
        else if (lookAt == null && Input.GetButtonDown("Fire1"))
        {
            CameraManager.Instance.SetCurrentState(CameraManager.CamStates.RETURN_TO_PLAYER);
        }
    }

    void OnEnable()     {

        timer  = 0f;
        MainHUDContoller.Instance.TweenUPDownAllHUD(true, .5f);
    }

    void OnDisable()    {

        MainHUDContoller.Instance.TweenUPDownAllHUD(false, .5f);
    }

    void LateUpdate()   {

        timer += Time.deltaTime;

        if (lookAt != null)     {

            if(offset != end_offset)
                offset = Vector3.Lerp(start_offset, end_offset, Mathf.Clamp01(timer / 2f));

            lastPos = lookAt.position;
        }
        else {
            if(offset != start_offset)
                offset = start_offset;
        } 

        // lastPos keeps the target's final position after it is lost, so the camera settles there;
        // zero means no target has been seen yet.
        if (lastPos == Vector3.zero)
            return;

        Vector3 fromTo = Vector3.Lerp(_transform.position, lastPos + offset, Time.deltaTime );
        _transform.position = fromTo;
        SmoothLookAt();
    }
	
    public void SetParams(Transform lookAt, Vector3 offset = default(Vector3), bool returnOnClick = false)    {

        this.lookAt = lookAt;
        // A zero offset keeps the current end_offset.
        if(offset != Vector3.zero)
            end_offset = offset;

        this.returnOnClick = returnOnClick;
    }

    void SmoothLookAt()
    {
        Vector3 forward = _transform.forward;
        // Turns toward world forward, not toward the target.
        Quaternion rot = Quaternion.FromToRotation(forward, Vector3.forward) * _transform.rotation;
        _transform.rotation = Quaternion.Lerp(_transform.rotation, rot, smooth * Time.deltaTime);
    }
}
