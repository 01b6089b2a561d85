/*
 * Scrolls a minimap texture window and places the player dot on it each frame. The player's place
 * between startLevelPos and endLevelPos becomes a 0..1 fraction per axis, and a uvRect of size
 * mapScale is centred on it. Near the edges the window stops at the texture bounds and the dot
 * moves off-centre instead.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MiniMapManager : MonoBehaviour
{
    public Transform startLevelPos = null;
    public Transform endLevelPos = null;
    public Transform targetMapAt = null; //player
    public UIWidget targetPointer; //dot
    public UITexture terrainTexture;

    public float mapScale = 0.5f;

    private Vector2 posFacotr01 = Vector2.zero;
    private Vector2 offset = Vector2.zero;

    protected virtual void Update()
    {
        var newPos = targetPointer.cachedTransform.localPosition;

        var v1 = endLevelPos.position - startLevelPos.position;

        posFacotr01 = targetMapAt.position - startLevelPos.position;
        // startLevelPos and endLevelPos must differ in both x and y, or this divides by zero.
        posFacotr01.x /= v1.x;
        posFacotr01.y /= v1.y;

        offset.x = posFacotr01.x * (1 - mapScale);
        offset.y = posFacotr01.y * (1 - mapScale);

        // Together these steps give offset = fraction - mapScale/2. With mapScale 0.5 and fraction
        // 0.5, offset is 0.25 and the dot stays at 0.
        offset.x += (posFacotr01.x - .5f) * (mapScale);
        offset.y += (posFacotr01.y - .5f) * (mapScale);

        float sX = terrainTexture.width * .5f;
        float sY = terrainTexture.height * .5f;

        if (offset.x < 0)
        {
            // The overrun past the edge, in half-window units, is scaled to half the widget width.
            // Fraction 0 with mapScale 0.5 gives offset -0.25 and puts the dot at -width/2.
            newPos.x = offset.x / (.5f * mapScale) * sX;
        }
        else
        {
            if (offset.x > 1 - mapScale)
                newPos.x = (offset.x - (1 - mapScale)) / (.5f * mapScale) * sX;
            else
                newPos.x = 0;
        }

        if (offset.y < 0)
        {
            newPos.y = offset.y / (.5f * mapScale) * sY;
        }
        else
        {
            if (offset.y > 1 - mapScale)
                newPos.y = (offset.y - (1 - mapScale)) / (.5f * mapScale) * sY;
            else
                newPos.y = 0;
        }

        newPos.x = Mathf.Clamp(newPos.x, -terrainTexture.width / 2f, terrainTexture.width / 2f);
        newPos.y = Mathf.Clamp(newPos.y, -terrainTexture.height / 2f, terrainTexture.height / 2f);

        offset.x = Mathf.Clamp(offset.x, 0, 1 - mapScale);
        offset.y = Mathf.Clamp(offset.y, 0, 1 - mapScale);
        terrainTexture.uvRect = new Rect(offset.x, offset.y, mapScale, mapScale);

        targetPointer.cachedTransform.localPosition = newPos;
    }
}
