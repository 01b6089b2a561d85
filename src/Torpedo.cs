/*
 * Each frame the owning instance advances the lifetime timer, runs the state machine and then
 * moves itself. Its speed is built from four parts: launch speed that decays, ship velocity
 * inherited at launch, engine speed that builds up, and gravity. FixedUpdate does the decay and
 * build-up, so the two methods share START_SPEED, SPEED_control, shipVel and gravity. Copies owned
 * by another client only ease toward the pose received in OnPhotonSerializeView. SetParams must
 * run after spawning to set the holder tag, because Update steers and moves the torpedo only for
 * Player or Enemy holders. Explode ends it, and online only the owner applies damage and destroys
 * the network object.
 */
using UnityEngine;

/// <summary>
/// Fired torpedo: runs forward for delayToFollow seconds, then steers (touch for a player's
/// torpedo, homing for an enemy's or a sonar shot), loses thrust above the water line and
/// explodes on contact, on reaching its target, near a decoy flare or after LiveTime.
/// </summary>
public class Torpedo : Photon.MonoBehaviour
{
    /// <summary>
    /// Vector3.zero is read by Update_Player as "no target", which switches a player's torpedo to
    /// touch steering.
    /// </summary>
    [HideInInspector]
    public Vector3 targetPosition = Vector3.zero;
    /// <summary>
    /// Seconds since spawn; compared with LiveTime in Update and with 2 s in OnTriggerEnter, and
    /// reset to 0 when the lifetime runs out.
    /// </summary>
    [HideInInspector]
    public float timerLive = 0.0f;
    /// <summary>
    /// Radius of the OverlapSphere in Explode and the divisor for the 0..1 distance ratio passed to
    /// hit handlers; SetParams sets it.
    /// </summary>
    float maxExplosionRange = 10.0f;
    [HideInInspector]
    public float timerToFollow = 0.0f;
    /// <summary>
    /// Seconds spent in FIRED before the engine starts and steering begins.
    /// </summary>
    public float delayToFollow = 0.8f;
    /// <summary>
    /// Compared with GameTags.Player and GameTags.Enemy to pick the steering and to decide whether
    /// Update moves the torpedo at all; OnTriggerEnter also excludes contacts with this tag.
    /// </summary>
    [HideInInspector]
    public string torpedoHolder = string.Empty; //holder.tag
    [HideInInspector]
    public Vector3 velocity = Vector3.zero;
    /// <summary>
    /// Copied from the holder's rigidbody at launch; FixedUpdate scales it by 0.96 each step, so
    /// the inherited drift fades.
    /// </summary>
    Vector3 shipVel = Vector3.zero;

    /// <summary>
    /// MaxSpeed caps SPEED_control, MaxForce is how fast SPEED_control grows per second, and
    /// rotSpeed scales the Slerp factor in MoveAt.
    /// </summary>
    public float MaxSpeed = 4.0f, MaxForce = 20, rotSpeed = 2.0f;
    /// <summary>
    /// Added to gravity.y per second, and only while in ENGINE_OFF, which is entered above the
    /// water line.
    /// </summary>
    public float gravityForce = -2.0f;
    /// <summary>
    /// Multiplier applied to the z part of the steering direction in MoveAt.
    /// </summary>
    public float ZAdjust = 2.0f;
    public float START_SPEED = 50.0f; // max speed on start pushing torpedo forward (and VelocityVec)
    public float MAX_ROT_SPEED_control = 1000.0f; //torpedo rotating manul
    bool canControl = true;
    float w_half_Screen = Screen.width / 2f;

    public float LiveTime = 5.0f;

    public Vector3 Force;
    public Vector3 MaxVelocity;
    Vector3 gravity = Vector3.zero;

    /// <summary>
    /// Latched true once a networked player's torpedo is caught by a flare; after that touch
    /// steering is off, and losing the flare triggers Explode.
    /// </summary>
    bool lostConnectionNetwork; //for control torpedo Flare

    [HideInInspector]
    public Transform transf;

    public ParticleSystem[] engineParticles;

    Vector3 fireVec = Vector3.zero;

    /// <summary>
    /// Damage value passed to every hit handler in Explode.
    /// </summary>
    float firePower;

    Transform flare;
    public GameObject ExplosionParticle;

    bool isMultiplayer;
    WaterLevel waterLevel;

    /// <summary>
    /// FIRED waits out delayToFollow; ENGINE_ON starts the particles and hands over to
    /// FOLLOW_TARGET; FOLLOW_TARGET steers; ENGINE_OFF is entered above water and left at or below
    /// it.
    /// </summary>
    public enum TorpedoStates
    {
        FIRED,
        ENGINE_OFF,
        ENGINE_ON,
        FOLLOW_TARGET
    }

    /// <summary>
    /// Tracks whether the engine particles are playing, so Play and Stop run only when the state
    /// changes.
    /// </summary>
    bool isEngineON;

    public TorpedoStates curState;

    SndManager sndManager;

    PhotonView PhotonView;
    /// <summary>
    /// Last position and rotation received from the owner; copies owned by another client ease
    /// toward them in Update.
    /// </summary>
    private Vector3 m_NetworkPosition;
    private Quaternion m_NetworkRotation;

    private Vector3 syncEndPosition = Vector3.zero;
    private Quaternion syncEndRotation = Quaternion.identity;


    private bool startFollowing;
    /// <summary>
    /// Engine speed added along the nose; FixedUpdate grows it from 0 up to MaxSpeed.
    /// </summary>
    float SPEED_control = 0.0f;
    /// <summary>
    /// Set from the holder's Player steering in SetParams; flips the touch direction in
    /// PlayerControl.
    /// </summary>
    Stering.Look playerLook;




    /// <summary>
    /// Caches the transform and PhotonView so Update and the network callbacks can use them from
    /// the first frame.
    /// </summary>
    void Awake()
    {
        transf = this.transform;
        PhotonView = GetComponent<PhotonView>();
    }

    void Start()
    {
        isMultiplayer = Game_Resources.Instance.currentMission.mode == GameModes.MULTIPLAYER;
        sndManager = GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>();
        // WorldToScreenPoint gives pixel coordinates, so the launch sound plays only when the
        // launch point falls inside 0..Screen.width and 0..Screen.height.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(this.transform.position); //get on screen position, when bows fired, for sound
        if (screenPos.x >= 0 && screenPos.x <= Screen.width && screenPos.y >= 0 && screenPos.y <= Screen.height)
        {
            sndManager.PlayTorpedoSfx();
        }

        // Starts as the unit forward direction; Update rebuilds it each frame for Player and Enemy
        // holders, and ENGINE_OFF turns the nose along it.
        velocity = transf.forward.normalized;
        waterLevel = WaterLevel.Instance;

        lostConnectionNetwork = false;
    }

    void Update()
    {
        // Every instance counts its lifetime, but only an offline torpedo or the owning one acts
        // when it runs out; the owner uses an RPC so every client runs Explode.
        timerLive += Time.deltaTime;

        if (timerLive >= LiveTime)
        {
            if (!PhotonNetwork.connected)
            {
                Debug.Log("EXPLODE On LiveTime");
                timerLive = 0;
                Explode();
            }
            else if (PhotonNetwork.connected && PhotonView.isMine)
            {
                Debug.Log("EXPLODE On LiveTime - przetrobic na PhotonTime ?");
                timerLive = 0;
                PhotonView.RPC("Explode", PhotonTargets.All);
            }
        }

        // Copies owned by another client skip all simulation and only ease toward the last synced
        // pose; the owner resolves lifetime and contacts.
        if (PhotonView != null && !PhotonView.isMine)
        {
            UpdateNetworkedPosition();
            UpdateNetworkedRotation();
            return;
        }

        switch (curState)
        {
            case TorpedoStates.FIRED:
                // With delayToFollow 0.8 at 60 fps, FIRED lasts about 48 frames, and the torpedo
                // travels straight on its launch speed.
                timerToFollow += Time.deltaTime;
                if (timerToFollow >= delayToFollow)
                {
                    curState = TorpedoStates.ENGINE_ON;
                }
                break;

            case TorpedoStates.ENGINE_OFF:
                if (isEngineON)
                {
                    isEngineON = false;
                    foreach (ParticleSystem ps in engineParticles)
                    {
                        ps.Stop();
                    }
                }

                // Once the torpedo is back at or below the water surface, the engine restarts
                // through ENGINE_ON.
                if (transf.position.y <= waterLevel.cachedTransf.position.y)
                {
                    curState = TorpedoStates.ENGINE_ON;
                }

                // With gravityForce -2, gravity.y drops by 2 per second, so after 1 s above water
                // the torpedo sinks 2 units/s faster; the Min only caps upward values at 10.
                gravity = gravity + new Vector3(0, gravityForce, 0) * Time.deltaTime;
                gravity.y = Mathf.Min(10, gravity.y);

                // Turns the nose toward the current velocity direction, so the torpedo arcs along
                // its falling path.
                transf.rotation = Quaternion.Slerp(transf.rotation, Quaternion.LookRotation(velocity.normalized), Time.deltaTime);


                break;
            case TorpedoStates.ENGINE_ON:
                if (!isEngineON)
                {
                    isEngineON = true;
                    foreach (ParticleSystem ps in engineParticles)
                    {
                        ps.Play();
                    }
                }
                // ENGINE_ON lasts a single frame; steering resumes on the next frame in
                // FOLLOW_TARGET.
                curState = TorpedoStates.FOLLOW_TARGET;
                break;

            case TorpedoStates.FOLLOW_TARGET:
                // Leaving the water switches to ENGINE_OFF, but this frame's steering still runs.
                if (transf.position.y > waterLevel.cachedTransf.position.y)
                {
                    curState = TorpedoStates.ENGINE_OFF;
                }

                // Holders with any other tag are neither steered nor moved by this script.
                if (torpedoHolder == GameTags.Player)
                {
                    Update_Player();
                }
                else if (torpedoHolder == GameTags.Enemy)
                {
                    Update_Enemy();
                }
                break;
        }

        if (torpedoHolder == GameTags.Player)
        {
            // Example: just after launch, with START_SPEED 50, SPEED_control 0 and a still ship,
            // the speed is 50 along the nose; once START_SPEED has decayed and SPEED_control has
            // reached MaxSpeed 4, the cruise speed is 4 plus drift and gravity.
            velocity = shipVel + transf.forward * START_SPEED + transf.forward * SPEED_control + gravity;
            transf.position = transf.position + velocity * Time.deltaTime;

        }
        else if(torpedoHolder == GameTags.Enemy)
        {
            velocity = shipVel + transf.forward * START_SPEED + transf.forward * SPEED_control + gravity;
            transf.position = transf.position + velocity * Time.deltaTime;

        }
    }

    void Update_Player()
    {
        // A set target overrides touch control; coming within 0.5 units (0.25 squared) explodes
        // locally, without the RPC used elsewhere.
        if (targetPosition != Vector3.zero)
        {
            MoveAt(targetPosition);
            if ((targetPosition - transf.position).sqrMagnitude < (0.5f * 0.5f))
                Explode();
            return;
        }

        PlayerControl();
    }

    /// <summary>
    /// With forward true this only accelerates and moves along the nose; otherwise it only turns
    /// the nose toward targetPos and leaves the movement to Update.
    /// </summary>
    void MoveAt(Vector3 targetPos, bool forward = false)
    {
        if (forward)
        {
            SPEED_control += MaxForce * Time.deltaTime;
            SPEED_control = Mathf.Min(SPEED_control, MaxSpeed);

            transf.position = transf.position + (shipVel + transf.forward * START_SPEED + transf.forward * SPEED_control) * Time.deltaTime;

            return;
        }

        Vector3 dir = targetPos - transf.position;
        // Stretching z before normalizing biases turns toward z: an offset of (1,0,1) with ZAdjust
        // 2 becomes (1,0,2).
        dir.z *= ZAdjust;
        dir = dir.normalized;

        Quaternion startQuat = transf.rotation;
        Quaternion targetQuat = Quaternion.LookRotation(dir, Vector3.up);

        // Slerp by Δt·rotSpeed covers a fixed share of the remaining angle each frame, about 3% at
        // 2·0.016, so the turn slows as the nose nears the target direction.
        Quaternion rot = Quaternion.Slerp(startQuat, targetQuat, Time.deltaTime * rotSpeed);

        transf.rotation = rot;
    }

    void Update_Enemy()
    {
        // Flares whose flareHolder equals this torpedo's holder tag are ignored; the nearest other
        // flare within 15 units (225 squared) is chased instead of the target.
        if (Flare.flaresInWater.Count > 0)
        {
            Transform nearestFlare = null;
            float minDist = float.MaxValue;
            foreach (Flare flare in Flare.flaresInWater)
            {
                if (flare.flareHolder == torpedoHolder) //skip enemy flares, (flare.flareHolder == torpedoHolder) = enemy flare
                    continue;

                float fDist = (flare.cachedTransform.position - transf.position).sqrMagnitude;

                if (minDist > fDist)
                {
                    minDist = fDist;
                    nearestFlare = flare.cachedTransform;
                }
            }

            if (nearestFlare != null && minDist < (15 * 15))
            {
                MoveAt(nearestFlare.position);
                // minDist is a squared distance, so this threshold means 0.5 units.
                if (minDist < 0.5f * 0.5f)
                {
                    Debug.Log("EXPLODE on FLARE");
                    Explode();
                }

                return;
            }

        }

        // With no decoy in range, the torpedo homes on targetPosition and explodes within 0.5
        // units of it.
        MoveAt(targetPosition);

        if ((targetPosition - transf.position).sqrMagnitude < (0.5f * 0.5f))
        {
            Debug.Log("EXPLODE on distance" + (targetPosition - transf.position).sqrMagnitude);
            Explode();
        }
    }


    void FixedUpdate()
    {
        // START_SPEED decays by a fixed factor each step, from 50 to 45.5 after one step and to
        // about 19.5 after ten, and snaps to 0 once it falls below 0.001.
        if (START_SPEED > 0.001f)
        {
            START_SPEED *= 0.91f;
        }
        else
            START_SPEED = 0;

        shipVel *= 0.96f;


        if (curState != TorpedoStates.ENGINE_OFF)
        {
            // With a 0.02 s fixed step and MaxForce 20, SPEED_control gains 0.4 per step and
            // reaches MaxSpeed 4 after ten steps; above water it stops growing but keeps its
            // value.
            SPEED_control += MaxForce * Time.deltaTime;
            SPEED_control = Mathf.Min(SPEED_control, MaxSpeed);

        }



        if(curState == TorpedoStates.ENGINE_OFF)
        {

        }
        else if (curState != TorpedoStates.ENGINE_OFF)
        {
            // Underwater, the gravity built up above water fades by 2% per step, so the extra
            // sinking dies away.
            gravity.y *= 0.98f;
        }
    }

    /// <summary>
    /// Touch turns the torpedo about its local x axis; the finger's side of the screen picks the
    /// direction, mirrored when the holder's look is not Right.
    /// </summary>
    void PlayerControl()
    {


        // Stays true, which allows touch steering, unless a networked torpedo has already been
        // caught by a flare; offline it is always true.
        bool lostConnection = true;

        if (PhotonNetwork.connected && lostConnectionNetwork)
            lostConnection = false;



        // Touch steering and flare capture run only while the camera follows the torpedo.
        if (CameraManager.Instance.currentState == CameraManager.CamStates.FOLLOW_TORPEDO)
        {

            if (lostConnection && canControl)
            {
                // Steering runs while the latest touch has not ended; the screen side is read from
                // the first touch.
                if (Input.touchCount > 0 && Input.GetTouch(Input.touchCount - 1).phase != TouchPhase.Ended)
                {
                    Vector2 fingerPos = Input.GetTouch(0).position;
                    float axis = 0;


                    if (playerLook == Stering.Look.Right)
                        axis = fingerPos.x > w_half_Screen ? 1 : -1;
                    else
                        axis = fingerPos.x > w_half_Screen ? -1 : 1;

                    // Rotates about the local x axis by axis·MAX_ROT_SPEED_control·Δt degrees,
                    // about 16.7° per frame at 1000 and 60 fps.
                    transf.rotation *= Quaternion.Euler((axis * MAX_ROT_SPEED_control * Time.deltaTime), 0, 0);
                }
            }




            // Online, the owner's manually steered torpedo can be caught by any flare within 20
            // units, whoever dropped it.
            if (PhotonNetwork.connected && PhotonView.isMine)
            {
                if (Flare.flaresInWater.Count > 0)
                {
                    Transform nearestFlare = null;
                    float minDist = float.MaxValue;

                    foreach (Flare flare in Flare.flaresInWater)
                    {

                        float fDist = (flare.cachedTransform.position - transf.position).sqrMagnitude;

                        if (minDist > fDist)
                        {
                            minDist = fDist;
                            nearestFlare = flare.cachedTransform;
                        }
                    }

                    if (nearestFlare != null)
                    {
                        float MAX_DIST = 20.0f;
                        float distToFlare = (nearestFlare.position - transf.position).sqrMagnitude;

                        if (distToFlare >= MAX_DIST * MAX_DIST) // if flare too far - dont chase it
                            nearestFlare = null;
                    }

                    if (nearestFlare != null && minDist < (20 * 20))
                    {
                        // The catch latches, turning off touch steering; later frames keep chasing
                        // whichever flare is nearest.
                        lostConnectionNetwork = true;

                        Debug.LogError("lostConnectionNetwork:   " + lostConnectionNetwork);

                        MoveAt(nearestFlare.position);
                        if (minDist < 0.5f * 0.5f)
                        {
                            Debug.Log("EXPLODE on FLARE");
                            Explode();
                        }

                        return;
                    }
                    else if (lostConnectionNetwork)
                    {
                        // Already caught, but no flare is within 20 units any more, so the torpedo
                        // explodes.
                        Explode();
                    }
                }
                else if (lostConnectionNetwork)
                {
                    Explode();
                }
            }
        }


    }

    void net_Update()
    {

    }

    /// <summary>
    /// A maxSpeed or rSpeed of 0 keeps the inspector value. The holder tag and rigidbody velocity
    /// are read here, so the holder needs a rigidbody; until this runs, torpedoHolder is empty and
    /// Update neither steers nor moves the torpedo.
    /// </summary>
    public void SetParams(GameObject holder, float firePower, Vector3 targetPos, float liveTime, float delayToFollow, float maxExplosionRange, float maxSpeed, float rSpeed)
    {
        if (maxSpeed != 0)
        {
            MaxSpeed = maxSpeed;
        }

        if (rSpeed != 0)
        {
            MAX_ROT_SPEED_control = rSpeed;
        }

        torpedoHolder = holder.tag;
        shipVel = holder.rigidbody.velocity;

        this.targetPosition = targetPos;
        LiveTime = liveTime;
        this.delayToFollow = delayToFollow;
        this.firePower = firePower;
        this.maxExplosionRange = maxExplosionRange;

        // playerLook is set only for holders with a Player component; otherwise it keeps its
        // default value.
        if (holder.GetComponent<Player>() != null)
        {
            playerLook = holder.GetComponent<Player>().steering.look;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Copies owned by another client ignore contacts; the owner decides and broadcasts.
        if (PhotonNetwork.connected && !PhotonView.isMine)
        {
            return;
        }

        // Offline, the holder's own tag never triggers. Online, contacts with the holder's tag
        // count once timerLive passes 2 s.
        bool canExplode = !other.CompareTag(torpedoHolder);

        if (!PhotonNetwork.connected)
        {
            canExplode = !other.CompareTag(torpedoHolder);
        }
        else
        {
            if (other.CompareTag(torpedoHolder))
            {
                if (timerLive > 2.0f)
                {
                    canExplode = true;
                }
            }
        }

        if (canExplode) //from other player, or enemy
        {
            if (other.CompareTag(GameTags.Flare) || other.CompareTag(GameTags.Player) ||
                other.CompareTag(GameTags.PlayerOther) || other.CompareTag(GameTags.Enemy) ||
                other.CompareTag(GameTags.Terrain) || other.CompareTag(GameTags.Torpedo)
                || other.CompareTag(GameTags.Mine))
            {

                Debug.Log(" Torpedo Explode on: " + other.name);

                // Flares and mines that are touched are destroyed along with the torpedo.
                if (other.CompareTag(GameTags.Flare) || other.CompareTag(GameTags.Mine))
                {
                    Destroy(other.gameObject);
                }

                if (other.CompareTag(GameTags.Enemy))
                {
                    if (Player.Instance != null)
                    {
                        Player.Instance.playerShooting.torpedosHitEnemy++; // statystyki
                    }
                }

                // Online, the RPC makes every client run Explode, and the return skips the checks
                // below.
                if (!PhotonNetwork.connected)
                {
                    Explode();
                }
                else
                {
                    PhotonView.RPC("Explode", PhotonTargets.All);
                    return;
                }
            }
        }

        // Enemy ships and deep-sea mines trigger a local Explode even when canExplode is false.
        if (other.CompareTag(GameTags.EnemyShip))
        {
            Explode();
        }
        else if (other.CompareTag(GameTags.DeepseaMine))
        {
            Explode();
        }

        // Reached online only when the block above did not fire. One example is a Player-held
        // torpedo touching a Player-tagged collider in its first 2 s. It still explodes if that
        // player's Team differs from the team stored as the first instantiation data item.
        if (PhotonNetwork.connected)
        {
            if (other.CompareTag(GameTags.Player))
            {
                Debug.Log(other.GetComponentInParent<Player>());
                var player = other.GetComponentInParent<Player>();
                Debug.Log("(int)player.Team != (int)PhotonView.instantiationData[0] " + ((int)player.Team != (int)PhotonView.instantiationData[0]));
                if ((int)player.Team != (int)PhotonView.instantiationData[0])
                {
                    Debug.LogError("Collided with enemy player");
                    PhotonView.RPC("Explode", PhotonTargets.All);
                }
            }
        }
    }

    [RPC]
    void Explode()
    {
        // The sound plays only when the torpedo is on screen, but the particle effect spawns on
        // every client that runs Explode.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(this.transform.position); //get on screen position, when bows explode, for sound
        if (screenPos.x >= 0 && screenPos.x <= Screen.width && screenPos.y >= 0 && screenPos.y <= Screen.height)
        {
            sndManager.PlayExplosionSfx();
        }

        Instantiate(ExplosionParticle, this.transform.position, Quaternion.identity);

        if (PhotonNetwork.connected)
        {
            // Only the owner applies damage. The first Player collider found gets GetHit by RPC
            // with a 0..1 distance ratio (5 units away at range 10 gives 0.5), and that player's
            // client shakes its camera. The owner's PhotonNetwork.Destroy then removes the object
            // on all clients, while other clients only show the effects.
            if (PhotonView.isMine)
            {
                Collider[] _cols = Physics.OverlapSphere(transf.position, maxExplosionRange);
                foreach (Collider col in _cols)
                {

                    if (col.CompareTag(GameTags.Player))
                    {
                        var player = col.GetComponentInParent<Player>();

                        Debug.Log(col.gameObject.name + "In Range NET Explosion");

                        float distToPlayer = (col.transform.position - transf.position).magnitude / maxExplosionRange;

                        player.PhotonView.RPC("GetHit", PhotonTargets.All, firePower, distToPlayer);
                        PhotonView.RPC("net_ShakePlayerCam", PhotonTargets.All, player.PhotonView.owner, distToPlayer);


                        break;
                    }
                }

                PhotonNetwork.Destroy(gameObject);
            }
            Debug.Log("Return");
            return;
        }

        // Offline, colliders are walked in OverlapSphere order. The first Player hit, or the first
        // Enemy when the holder is not an Enemy, ends the loop, so ships, mines and flares later
        // in the array are skipped. The Player branch damages Player.Instance.
        Collider[] cols = Physics.OverlapSphere(transf.position, maxExplosionRange);
        foreach (Collider col in cols)
        {
            if (col.CompareTag(GameTags.Player))
            {
                Debug.Log(col.gameObject.name + "In Range Explosion");

                float distToPlayer = (col.transform.position - transf.position).magnitude / maxExplosionRange;

                GameData.Instance.getLookAtPlayer.ShakeCamOnHit(1.5f, 2.0f, 20.0f, distToPlayer);
                Player.Instance.GetHit(firePower, distToPlayer);



                break;
            }
            else if (col.CompareTag(GameTags.Enemy) && torpedoHolder != GameTags.Enemy)
            {
                // Enemies always get a distance ratio of 1.0, whatever their distance.
                EnemyStats enemy = col.GetComponent<EnemyStats>();
                enemy.GetHit(firePower, 1.0f);

                Debug.Log("Enemy got HIT");

                break;
            }
            else if (col.CompareTag(GameTags.EnemyShip))
            {
                float distToShip = (col.transform.position - transf.position).magnitude / maxExplosionRange;
                col.GetComponent<ShipEnemyController>().GetHit(firePower, distToShip);
            }
            else if (col.CompareTag(GameTags.DeepseaMine))
            {
                col.GetComponent<DeepseaBombController>().DestroyByHit();
            }

            if (col.CompareTag(GameTags.Flare))
            {
                col.GetComponent<Flare>().Remove();
            }



        }
        if (!PhotonNetwork.connected)
            Destroy(gameObject);
        else
        {
            Debug.Log("PhotonView.isMine Destroy(gameObject)");
            if (PhotonView.isMine)
                PhotonNetwork.Destroy(gameObject);
        }
    }

    [RPC]
    void net_ShakePlayerCam(PhotonPlayer photonPlayer, float distToPlayer)
    {

        Debug.Log("net_ShakePlayerCam check");
        // The RPC reaches every client, but only the hit player's own client shakes its camera.
        if (photonPlayer.isLocal)
        {
            Debug.Log("net_ShakePlayerCam photonPlayer.isLocal");
            GameData.Instance.getLookAtPlayer.ShakeCamOnHit(1.5f, 2.0f, 20.0f, distToPlayer);

        }
    }

    void UpdateSerialized()
    {
        // Moves 10·Δt of the remaining gap toward syncEndPosition and syncEndRotation.
        transf.position = Vector3.Lerp(transf.position, syncEndPosition, 10.0f*Time.deltaTime);
        transf.rotation = Quaternion.Lerp(transf.rotation, syncEndRotation, 10.0f * Time.deltaTime);
    }

    void UpdateNetworkedPosition()
    {
        // At 60 fps this covers about 17% of the remaining gap per frame, so copies trail the
        // owner smoothly.
        transf.position = Vector3.Lerp(transf.position, m_NetworkPosition, Time.deltaTime * 10);
    }

    void UpdateNetworkedRotation()
    {
        // Turns at most 180° per second toward the received rotation.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, m_NetworkRotation, 180 * Time.deltaTime);
    }


    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // The reader must receive values in the order they are written: position, then rotation.
        if (stream.isWriting)
        {

            stream.SendNext(transf.position);
            stream.SendNext(transf.rotation);
        }
        else
        {
            m_NetworkPosition = (Vector3)stream.ReceiveNext();
            m_NetworkRotation = (Quaternion)stream.ReceiveNext();


        }
    }

      

    /// <summary>
    /// Plays the HUD torpedo timer tween backwards, then explodes locally rather than by RPC.
    /// </summary>
    public void ExplodeForce()
    {
        HUD_Items.Instance.torpedoTimer.tween_timerPos.PlayReverse();
        Explode();
    }

}
