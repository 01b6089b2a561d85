/*
 * Sweeps a vertical and a horizontal UI line back and forth across the map panel until the player
 * stops each one. Both lines share one ping-pong timer. OnStopX and OnStopY each freeze one axis
 * and turn that line's panel position into a world coordinate between startLevelPos and
 * endLevelPos, written into currTargetPos, so the axis stopped first keeps its value. Once both
 * lines are stopped, they are hidden and mapScale shrinks toward 0.25.
 */
using UnityEngine;

public class BigMapManager : MiniMapManager {
	public	UIWidget		horizontalLine, verticalLine;
	private float			timer;
	private bool			stopX, stopY;

	public	float			timeToMove = 4f;
	private float			factor = 1f;

    private Vector3     currTargetPos = Vector3.zero;
	// Use this for initialization
    private void Start() {
        // Seeding from the current target means whichever axis is stopped later keeps its existing
        // coordinate until then.
        currTargetPos = targetMapAt.position;
    }

	// Update is called once per frame
	override protected void Update () {
		base.Update();

		if ( ! stopX || ! stopY) {
			timer += Time.deltaTime * factor;

			if (timer > timeToMove) {
				timer = timeToMove;
				factor = -1f;
			} else if (timer < 0f) {
				timer = 0f;
				factor = 1f;
			}

			// timer/timeToMove runs 0..1 and maps to anchors from -0.05 to 1.05, so each line
			// starts and ends just outside the panel; with timeToMove 4 and timer 2 the anchor is
			// 0.5.
			float newAnchor = Mathf.Lerp(-0.05f, 1.05f, timer / timeToMove);

			if ( ! stopX) {
				verticalLine.leftAnchor.relative = newAnchor;
				verticalLine.rightAnchor.relative = newAnchor;
			} 

			if ( ! stopY) {
				horizontalLine.topAnchor.relative = newAnchor;
				horizontalLine.bottomAnchor.relative = newAnchor;
			}
		} else {

			horizontalLine.alpha = 0f;
			verticalLine.alpha = 0f;

			if (mapScale > 0.25f) {
				mapScale -= 0.1f * Time.deltaTime;
			}
		}
	}

	public void	OnStopX() {
        // localPosition is measured from the panel centre, so dividing by width and adding 0.5
        // gives 0 at the left edge and 1 at the right; x = -100 on a 400 wide panel gives 0.25.
        float   newX = (verticalLine.cachedTransform.localPosition.x / verticalLine.panel.width) + 0.5f;
        newX = Mathf.Clamp(newX, 0f, 1f);
        float   totalLength = endLevelPos.position.x - startLevelPos.position.x;
        currTargetPos.x = startLevelPos.position.x + (newX * totalLength);

        targetMapAt.position = currTargetPos;
   
		stopX = true;
	}

	public void	OnStopY() {
        float   newY = (horizontalLine.cachedTransform.localPosition.y / horizontalLine.panel.height) + 0.5f;
        newY = Mathf.Clamp(newY, 0f, 1f);
        float   totalLength = endLevelPos.position.y - startLevelPos.position.y;
        currTargetPos.y = startLevelPos.position.y + (newY * totalLength);
        targetMapAt.position = currTargetPos;
    
        stopY = true;
	}

}
