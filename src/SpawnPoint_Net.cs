/*
 * Marks a networked spawn point with its team and a Stering.Look value.
 */
using UnityEngine;

public class SpawnPoint_Net : MonoBehaviour
{
	public Sides team;
	public Stering.Look look;
}
