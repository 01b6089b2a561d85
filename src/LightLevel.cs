/*
 * Blends scene lighting by the target's height between two markers. Above Up_point the up values
 * apply, below Down_point the down values, and in between light intensity, ambient, fog and camera
 * background are interpolated; each of the four can be switched off. Start resolves the camera and
 * target, then a coroutine waits for the player and applies the matching end state once, because
 * Update only writes inside the band.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class LightLevel : MonoBehaviour {

    public Transform    Up_point;
    public Transform    Down_point;
    public bool         animFog = false;
    public Transform    target;
    public Light        sceneLight;
    private Transform   lightTransf;
    public float    MaxLightIntensity = 0.5f;
    private Transform   playerT;
    private Camera cam;
    public Color    down_ambient = Color.black;
    public Color    up_ambient = Color.black;
    public Color    down_fog  = new Color( 0.012f, 0.035f, 0.05f );
    public Color    up_fog    = new Color( 0.03f,  0.06f,  0.08f );
    public Color    down_camera = new Color ( 0.016f, 0.051f, 0.067f);
    public Color    up_camera = new Color ( 0.032f, 0.102f, 0.124f);
    public bool     animLight = true;
    public bool     animBG = true;
    public bool     animAmbient = true;

    private void    Start(){

        // Without both markers no height factor can be formed, so the component disables itself.
        if( Up_point == null || Down_point == null )
        {
            Debug.Log("Assign Objects!");
            enabled = false;
            return;
        }

        if (Cameras.Instance != null) {
            cam = Cameras.Instance.cam_Game;
        }
        lightTransf     = sceneLight.transform;
        if (target == null) {
            target      = Cameras.Instance.cam_Game.transform;
        }

        
        StartCoroutine(DoGetPlayer());
    }

    private IEnumerator DoGetPlayer()
    {
        // Polls once per frame until a player instance exists.
        while (Player.Instance == null)
        {
            yield return null;
        }
       
        playerT = Player.Instance.transform;
        

        if (target == null)
        {
            target = Cameras.Instance.cam_Game.transform;
        }

        //bez tego nie działa na pocz. - setup z edytora 
        if (target.position.y > Up_point.position.y) {

            if (animLight == true) {
                sceneLight.intensity = MaxLightIntensity;
            }

            if (animAmbient == true) {
                RenderSettings.ambientLight = up_ambient;
            }

            if (animBG == true)
            {
                cam.backgroundColor = up_camera;
            }

            if (animFog == true)
            {
                RenderSettings.fogColor = up_fog;
            }

        }else
        if (target.position.y < Down_point.position.y) {

            if (animLight == true) {
                sceneLight.intensity = 0f;
            }
            if (animAmbient == true)  {
                RenderSettings.ambientLight = down_ambient;
            }

            if (animBG == true)
            {
                cam.backgroundColor = down_camera;
            }

            if (animFog == true)
            {
                RenderSettings.fogColor = down_fog;
            }
        }

    }


    
    private void Update(){
        
        if (target == null) {
            return;  
        }
        
        // Outside the band nothing is written, so the last applied values stay in place.
        if (target.position.y <= Up_point.position.y){
            if (target.position.y >= Down_point.position.y){
                // f is 0 at Up_point and 1 at Down_point, so the two markers must differ in
                // height. With Up at y 10, Down at y 0 and the target at 7.5, f = (7.5-10)/(0-10)
                // = 0.25, giving intensity 0.75 of MaxLightIntensity.
                float f = (target.position.y - Up_point.position.y) / (Down_point.position.y - Up_point.position.y);
                
                if (animLight == true) {
                    sceneLight.intensity = Mathf.Lerp(MaxLightIntensity, 0f, f );
                }

                if (animAmbient == true) {
                    RenderSettings.ambientLight = Color.Lerp( up_ambient,  down_ambient, f );
                }

                if (animFog == true)
                {
                    RenderSettings.fogColor = Color.Lerp( up_fog,  down_fog, f );
                }

                if (animBG == true)
                {
                    cam.backgroundColor = Color.Lerp(up_camera, down_camera, f);
                }
            }
        }
    }
}
