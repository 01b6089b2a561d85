/*
 * Drives a set of lights from one progress value: how far targetPoint sits between startPoint and
 * endPoint along y, clamped to 0..1. Each DynamicLight either keeps its stored start colour and
 * intensity or, when animated, blends from start to end by that value every frame. OnEnable only
 * raises the init flag; the next Update runs Init, which checks the shared points and captures
 * each light's current settings. Update does the per-frame work only after that check succeeds,
 * also in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LightsManager : MonoBehaviour {

    [System.Serializable]
    public class TransformPoints {
        public Transform    targetPoint;
        public Transform    startPoint;
        public Transform    endPoint;
        [HideInInspector]
        public float        f_x = 1f;
        [HideInInspector]
        public float        f_y = 1f;
        public bool         useXAxis = false;
        public bool         useYAxis = true;

        public void UpdateParams() {
            if (useXAxis)
            {
                CalculateXFactor();
            }

            if (useYAxis)
            {
                CalculateYFactor();
            }
        }

        public void CalculateXFactor() {
            // Fraction of the way from start to end on x, clamped: start 0, end 20 and target 5
            // give 0.25, and a target past either end gives 0 or 1. Start and end must differ on
            // x.
            f_x = (targetPoint.position.x - startPoint.position.x) / (endPoint.position.x - startPoint.position.x);
            f_x = Mathf.Clamp01(f_x);
        }

        public void CalculateYFactor() {
            // Same as the x factor on y; this is the value fed to every light.
            f_y = (targetPoint.position.y - startPoint.position.y) / (endPoint.position.y - startPoint.position.y);
            f_y = Mathf.Clamp01(f_y);
        }
    }

    [System.Serializable]
    public class DynamicLight {
        public Light    light;
        private Color   color;
        
        public bool     setLight;
        public bool     animLight;
        [HideInInspector]
        public string   Name = "Name";
        public Color    startColor = Color.white;
        public Color    endColor = Color.white;
        private float   intense = 0.5f;
        public float    startIntense = 0.5f;
        public float    endIntense = 0.5f;
        Vector2         startPos = Vector2.one;
        Vector2         endPos = Vector2.one;
        Vector2         targetPos = Vector2.one;
        private float   f = 1f;



        /// <summary>
        /// Fails without a Light. Otherwise it copies the light's current colour and intensity into
        /// startColor/startIntense when not animated, or into the private animated values when
        /// animated, so setLight later reapplies what the light had at init.
        /// </summary>
        public void InitParams()
        {
            if (light != null)
            {
                Name = light.name;
                initSuccess = true;
                Debug.Log("init light success");
            }
            else {
                initSuccess = false;
                Debug.Log("init light fail");
            }


            if (initSuccess)
            { // get all info
                if (animLight == false) //should be OFF
                {
                    GetFromOrg();
                }
                else // ON
                {
                    GetFromOrgAnim();
                }
            }
        }

        /// <summary>
        /// Pushes the editable start values to the light; used for non-animated lights.
        /// </summary>
        public void SetParams() {
            if (light) {
                Name = light.name;
                light.color = startColor;
                light.intensity = startIntense;
            }
        }

        public void SetFromAnim() {
            if (light) {
                Name = light.name;
                light.color = color;
                light.intensity = intense;
            }
        }

        public void GetFromOrg() {
            startColor = light.color;
            startIntense = light.intensity;
        }

        public void GetFromOrgAnim() {
            color = light.color;
            intense = light.intensity;
        }

        public void LerpColor(float f)
        {
            color = Color.Lerp(startColor, endColor, f);
            light.color = color;
        }

        public void LerpIntensity(float f)
        {
            intense = Mathf.Lerp(startIntense, endIntense, f);
            light.intensity = intense;
        }
        
        [SerializeField]
        [HideInInspector]
        private bool initSuccess = false;

        /// <summary>
        /// setLight is a one-shot trigger: it is cleared here and pushes the stored values once.
        /// For animated lights the lerp below then overwrites them in the same call.
        /// </summary>
        public void UpdateParams(float f)
        {
            if (initSuccess)
            {
                if (setLight)
                {
                    setLight = false;

                    if (animLight == false) //if not anim
                    {
                        SetParams();
                    }
                    else
                    {
                        SetFromAnim();
                    }
                }

                
                if (animLight)
                { // if anim

                    // f = 0 gives the start values and 1 the end values; f = 0.5 with intensity
                    // 0.2 to 0.8 gives 0.5.
                    LerpColor(f);
                    LerpIntensity(f);
                }
            }
        }
    }

    public  TransformPoints     sharedPoints;
    public  DynamicLight[]      dynamicLights;
    public bool init = false;
    [SerializeField]
    [HideInInspector]
    bool initSuccess = false;

    void OnEnable()
    {
        // Deferring to Update makes Init run on the first frame after every enable.
        init = true;
    }

    private void Init()
    {
        init = false;
        sharedPoints = GetComponent<LightsManager>().sharedPoints;
        if (sharedPoints.targetPoint == null || sharedPoints.startPoint == null || sharedPoints.endPoint == null) {
            initSuccess = false;
            Debug.Log("INIT sharedpoints FAIL");
        } else {
            initSuccess = true;
            sharedPoints.CalculateYFactor();
            Debug.Log("INIT sharedpoints SUCCESS");
        }

        // Lights are initialised even when the shared points fail, but they receive no updates
        // until a later Init succeeds.
        foreach (DynamicLight light in dynamicLights) {
            light.InitParams();
        }
    }

    // Update is called once per frame
    void Update() {


        if (init)
        {
            Init();
        }

        if (initSuccess) { //jeśli jest poprawnie zainicjalizowane - update
            // Only the y factor feeds the lights; the useXAxis and useYAxis flags are not
            // consulted here.
            sharedPoints.CalculateYFactor();

            foreach (DynamicLight light in dynamicLights) {
                light.UpdateParams(sharedPoints.f_y);
            }
        }
    }

}
