/*
 * Switches the camera between follow behaviours by enabling the FollowPlayer, FollowTorpedo or
 * FollowEnemy component mapped to the current state and disabling the others. Other code reaches
 * it through the static Instance, sets targets with the parameter methods and changes state with
 * SetCurrentState. Awake caches the components, Start maps them to states, and Update drives the
 * return-to-player transition.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class manages all camera follow classes based on the current camera state.
/// </summary>
[ExecuteInEditMode]
public class CameraManager : MonoBehaviour {
    [HideInInspector]
    public Transform _transform;

    public CamStates currentState;
    public static CameraManager Instance;

    private FollowPlayer followPlayer;
    private FollowTorpedo followTorpedo;
    private FollowEnemy followEnemy;

    public enum CamStates   {
        FOLLOW_PLAYER, FOLLOW_TORPEDO, FOLLOW_ENEMY, RETURN_TO_PLAYER, BEHIND_PLAYER
    }

    /// <summary>
    /// Only the three follow states have entries, so setting RETURN_TO_PLAYER or BEHIND_PLAYER
    /// disables all three scripts. The map is filled in Start, so calls before Start change
    /// currentState only.
    /// </summary>
    private Dictionary<CamStates, MonoBehaviour> followScripts = new Dictionary<CamStates, MonoBehaviour>();

    private void Awake()    {
        Instance = this;
        _transform = transform;

        followPlayer = GetComponent<FollowPlayer>();
        followTorpedo = GetComponent<FollowTorpedo>();
        followEnemy = GetComponent<FollowEnemy>();
    }

    private void Start() {
        followScripts[CamStates.FOLLOW_PLAYER] = followPlayer;
        followScripts[CamStates.FOLLOW_TORPEDO] = followTorpedo;
        followScripts[CamStates.FOLLOW_ENEMY] = followEnemy;

        SetCurrentState(CamStates.FOLLOW_PLAYER);    
    }

    private void Update() {
        switch (currentState)   {
            case CamStates.FOLLOW_PLAYER:
                break;
            case CamStates.FOLLOW_TORPEDO:
                break;
            case CamStates.FOLLOW_ENEMY:
                if(Input.GetButton("Fire1"))    {
                    SetCurrentState(CamStates.RETURN_TO_PLAYER);
                }
                break;
            // Re-enables FollowPlayer with doubled smoothing, then sets the state back to
            // RETURN_TO_PLAYER so this case runs again next frame. This repeats until the camera
            // is within 0.5 squared units (about 0.71 units) of the player target position, when
            // smoothing returns to 1.
            case CamStates.RETURN_TO_PLAYER:
                followPlayer.smooth = 2f;
                SetCurrentState(CamStates.FOLLOW_PLAYER);
                currentState = CamStates.RETURN_TO_PLAYER;
                float dist = (_transform.position - (followPlayer.lookAt.position + followPlayer.offset)).sqrMagnitude;
                if(dist < 0.5f)   {
                    followPlayer.smooth = 1f;
                    SetCurrentState(CamStates.FOLLOW_PLAYER);
                }
                break;

        }
    }

    public void SetCurrentState(CamStates state)    {
        currentState = state;
        foreach(KeyValuePair<CamStates, MonoBehaviour> keyVal in followScripts)  {
            if(keyVal.Key == currentState)
                keyVal.Value.enabled = true;
            else
                keyVal.Value.enabled = false;
        }
    }

    public void SetFollowTorpedoParams(Transform lookAt, Vector3 offset = default(Vector3), bool returnOnClick = false)    {
        followTorpedo.SetParams(lookAt, offset, returnOnClick);
    }

    public void SetFollowEnemyParams(Transform lookAt, Vector3 offset = default(Vector3))   {
        followEnemy.SetParams(lookAt, offset);
    }

}
