/*
 * Fills a panel of labels with the stats of the current mission's ship each time the panel is
 * enabled. Labels not assigned in the inspector are found in Awake by fixed child paths. OnEnable
 * reads the ship's parameters from Game_Resources by ship type.
 */
using UnityEngine;

public class FillLabelsParams : MonoBehaviour 
{

    public UILabel name,maxSpeed,health,firePower,torpedo_ang_speed, torpedo_life_time;
    // Use this for initialization 

    void Awake()
    {
        if (name == null)
            name = transform.FindChild("Label-name").GetComponent<UILabel>();
        if (maxSpeed == null)
            maxSpeed = transform.FindChild("Speed-labels").FindChild("Label-max-speed-val").GetComponent<UILabel>();
        if (health == null)
            health = transform.FindChild("Health-labels").FindChild("Label-health-val").GetComponent<UILabel>();
        if (firePower == null)
            firePower = transform.FindChild("Fire-labels").FindChild("Label-fire-val").GetComponent<UILabel>();
        if (torpedo_ang_speed == null)
            torpedo_ang_speed = transform.FindChild("Torpedo-Angular-labels").FindChild("Label-Torpedo-Angular-val").GetComponent<UILabel>();
        if (torpedo_life_time == null)
            torpedo_life_time = transform.FindChild("Torpedo-life-labels").FindChild("Label-Torpedo-life-val").GetComponent<UILabel>();
    }

    void OnEnable()
    {
        var gRes = Game_Resources.Instance;
        // Filling is skipped when Game_Resources does not exist yet, and the labels keep their old
        // text.
        if (gRes == null)
            return;

        var ship = gRes.currentMission.shipType;

        // shipsParams is indexed by the ship type's numeric value.
        var param = gRes.shipsParams[(int)ship];

        name.text = ship.ToString();
        maxSpeed.text = param.speed.ToString();
        // The health factor is shown with two decimals, so 1.5 becomes 1.50.
        health.text = string.Format("{0:0.00}", param.healthFactor);
        firePower.text = param.TorpedoPower.ToString();
        torpedo_ang_speed.text = param.TorpdeoRotSpeed.ToString();
        torpedo_life_time.text = param.TorpdeoLife.ToString();
    }

}
