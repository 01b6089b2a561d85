/*
 * Inspector-set title and description text for a mission's three objectives, all empty by default.
 */
using UnityEngine;

public class ObjectivesInfo : MonoBehaviour
{
	public string Mision1Title = string.Empty;

	public string Mision1Desc = string.Empty;

	public string Mision2Title = string.Empty;

	public string Mision2Desc = string.Empty;

	public string Mision3Title = string.Empty;

	public string Mision3Desc = string.Empty;
}
