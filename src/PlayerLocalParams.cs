using UnityEngine;

/// <summary>
/// Used in single player mode only
/// </summary>
public class PlayerLocalParams : MonoBehaviour
{
    public bool UseFlare = false;
    /// <summary>
    /// Player.Start reads these offline to set the PlayerNoise radius range.
    /// </summary>
    public float MinNoise = 10;
    public float MaxNoise = 100;
    public float FlareReload = 5;
}
