/*
 * Scrolls a credits view at speedVec, easing to a stop while the pointer hovers over or presses
 * it, and easing back to speed afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollCreditsAnim : MonoBehaviour
{

    public GameObject container;
    public UIScrollView scrollView;
    public UIDragScrollView dragScroll;
    public Vector3 speedVec = new Vector3(0, -1, 0);


    List<Transform> children = new List<Transform>();

    Vector3 speed = Vector3.zero;

    void Start()
    {
     
    }

    void FixedUpdate()
    {
        if (isHover || isDown)
        {
            // Multiplying by 0.98 each physics step decays the speed toward zero; once it rises
            // above -0.001 it snaps to 0 so the scrolling stops.
            if (speed.y < 0)
            {
                if (speed.y > -0.001f)
                    speed.y = 0;

                speed *= 0.98f;
            }
            
        }
        else
        {
            if (speed.y > this.speedVec.y)
            {
                if (speed.y < this.speedVec.y + 0.001f)
                    speed = this.speedVec;

                speed = Vector3.Lerp(speed, speedVec, Time.deltaTime);

            }
        }

        // Only a downward speed moves the view; speed starts at zero, so scrolling ramps up toward
        // speedVec after start.
        if (speed.y < 0)
            scrollView.MoveAbsolute(speed * Time.deltaTime);

    }

    private bool isHover = false;
    private bool isDown = false;


    void OnHover(bool isOver)
    {
        if (!isOver)
            isHover = false;
        else
            isHover = true;
    }

    void OnPress(bool isDown)
    {
        this.isDown = isDown;
    }
}
