/*
 * Moves a sonar target across the level between startSonarPos and endSonarPos in one of four
 * patterns chosen by currentMove. A coroutine waits for the player and places the sonar camera at
 * the player plus sonarLevelOffset; Update does nothing before that. newPos holds the running
 * position and is written to the target each frame. SetTargetAtStartPos and SetTargetBeyond reset
 * it from the target's current position.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class MapFollowShader : MonoBehaviour
{
    public Camera sonarCamera;
    
    public Transform target;
    public Transform startSonarPos;
    public Transform endSonarPos;
    private Transform player;
    private Transform camTransfrom;
    public enum SonarMoves { 
        HORIZONTAL = 0,
        VERTICAL = 1,
        BOUNCE_HORIZONTAL = 2,
        BOUNCE_VERTICAL = 3,
        STOP = 4
    }
    public SonarMoves   currentMove;

    public float        rangeSonar = 80f;
    public float        MaxSpeed = 100f;
    private Vector3     currentVelocity = Vector3.zero;
    private Vector3     newPos = Vector3.zero;

    public  Vector3     sonarLevelOffset = Vector3.zero;
    private SndManager  sndManager;
    private int         sonarCnt = 0;

    void Awake() {
        // Needs an object tagged SndManager that carries this component; it plays the sonar sound
        // during horizontal sweeps.
        sndManager = GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>();
    }

    void Start()
    {
        StartCoroutine(DoGetPlayer());
    }

    private IEnumerator DoGetPlayer()
    {
        while (Player.Instance == null)
        {
            yield return null;
        }
        
        player = Player.Instance.transform;
        camTransfrom = sonarCamera.transform;
        camTransfrom.position = player.position + sonarLevelOffset;
    }
    void Update()
    {
       

       
        if (player == null) {
            return;
        }

        switch (currentMove)
        {
            case SonarMoves.HORIZONTAL:
                MoveFromLeftToRight();
                break;
            case SonarMoves.VERTICAL:
                MoveFromUpToDown();
                break;
            case SonarMoves.BOUNCE_HORIZONTAL:
                BounceFromLeftToRight();
                break;
            case SonarMoves.BOUNCE_VERTICAL:
                BounceFromUpToDown();
                break;
            case SonarMoves.STOP:
                break;
        }

        // Even STOP writes newPos back, so the target is held where the last move left it.
        target.position = newPos;
    }

    private void MoveFromLeftToRight()
    {
        // Past the end the sweep jumps back to the start, and every third such wrap plays the
        // sonar sound; before the start it is clamped to the start. MaxSpeed is forced positive,
        // so this sweep always runs left to right.
        if (newPos.x > endSonarPos.position.x)
        {
            newPos.x = startSonarPos.position.x;
            MaxSpeed = Mathf.Abs(MaxSpeed);
            sonarCnt++;
            if (sonarCnt >= 3) {
                sonarCnt = 0;
                sndManager.PlaySonarSfx();
            }
        }
        else
        if (newPos.x < startSonarPos.position.x) {
            newPos.x = startSonarPos.position.x;
            MaxSpeed = Mathf.Abs(MaxSpeed);
        }

        currentVelocity.x = MaxSpeed;
        currentVelocity.y = 0f;

        newPos += currentVelocity * Time.deltaTime;

    }

    /// <summary>
    /// Runs downward, with the end expected below the start; below the end or above the start, y
    /// jumps back to the start.
    /// </summary>
    private void MoveFromUpToDown()
    {
        if (newPos.y < endSonarPos.position.y)
        {
            newPos.y = startSonarPos.position.y;
            MaxSpeed = Mathf.Abs(MaxSpeed);
        }
        else if (newPos.y > startSonarPos.position.y)
        {
            newPos.y = startSonarPos.position.y;
            MaxSpeed = Mathf.Abs(MaxSpeed);
        }


        currentVelocity.x = 0f;
        currentVelocity.y = -MaxSpeed;

        newPos += currentVelocity * Time.deltaTime;
    }

    /// <summary>
    /// Reverses at each end instead of jumping: below end y the speed turns positive (upward), at
    /// or above start y negative (downward). The target can pass an end by one frame's step before
    /// turning.
    /// </summary>
    private void BounceFromUpToDown()
    {
        if (newPos.y < endSonarPos.position.y)
        {
            MaxSpeed = Mathf.Abs(MaxSpeed);
        }
        else if (newPos.y >= startSonarPos.position.y)
        {
            MaxSpeed = -Mathf.Abs(MaxSpeed);
        }

        currentVelocity.x = 0f;
        currentVelocity.y = MaxSpeed;

        newPos += currentVelocity * Time.deltaTime;
    }

    private void BounceFromLeftToRight()
    {
        // Reverses at each end: past end x the speed turns negative, at or before start x
        // positive.
        if (newPos.x > endSonarPos.position.x)
        {
            MaxSpeed = -Mathf.Abs(MaxSpeed);
        }
        else if (newPos.x <= startSonarPos.position.x)
        {
            MaxSpeed = Mathf.Abs(MaxSpeed);
        }

        currentVelocity.x = MaxSpeed;
        currentVelocity.y = 0f;

        newPos += currentVelocity * Time.deltaTime;
    }

    public void SetTargetAtStartPos() {
        newPos = target.position;
        newPos.x = startSonarPos.position.x;
        newPos.y = startSonarPos.position.y;
        target.position = newPos;
    }

    /// <summary>
    /// Places the target 100 units left of and above the start. Outside the sweep, HORIZONTAL
    /// clamps x back to the start on the next frame, and the bounce mode walks it back in.
    /// </summary>
    public void SetTargetBeyond()
    {
        newPos = target.position;
        newPos.x = startSonarPos.position.x - 100f;
        newPos.y = startSonarPos.position.y + 100f;
        target.position = newPos;
    }
}
