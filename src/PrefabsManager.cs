/*
 * Keeps one persistent set of prefabs for submarines, flares, sonar points, torpedoes and
 * explosions, and returns the one matching a PrefabTypes value. Lookup is a plain array index, so
 * the array order must match the enum order.
 */
using System;
using UnityEngine;

public class PrefabsManager : MonoBehaviour
{
	public enum PrefabTypes
	{
		NAUTILIUS,
		VICTOR,
		HOTEL,
		NOVEMBER,
		OSCAR,
		SKIPJACK,
		TYPHOON,
		YANKEE,
		WASHINGTON,
		OHIO,
		LOSANGELES,
		THRESHER,
		/// <summary>
		/// NONE maps to a null slot, so GetPrefab(NONE) returns null.
		/// </summary>
		FLARE,
		SONAR_POINT,
		TORPEDO,
		UNDERWATER_EXPLOSION,
		NONE
	}

	[Serializable]
	public class ShipModels
	{
		public GameObject nautilius;

		public GameObject victor;

		public GameObject hotel;

		public GameObject november;

		public GameObject oscar;

		public GameObject skipjack;

		public GameObject typhoon;

		public GameObject yankee;

		public GameObject washington;

		public GameObject ohio;

		public GameObject losangeles;

		public GameObject thresher;
	}

	public static PrefabsManager Instance;

	public GameObject underwaterExplosion;

	public GameObject torpedo;

	public GameObject sonarPoint;

	public GameObject flare;

	public ShipModels shipModels;

	private GameObject[] prefabs;

	private void Awake()
	{
		// The first instance survives scene loads; any later copy destroys its own GameObject at
		// once.
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
		}
		// Seventeen entries, one per enum value in the same order, so FLARE (12) returns flare and
		// UNDERWATER_EXPLOSION (15) returns underwaterExplosion.
		prefabs = new GameObject[17]
		{
			shipModels.nautilius, shipModels.victor, shipModels.hotel, shipModels.november, shipModels.oscar, shipModels.skipjack, shipModels.typhoon, shipModels.yankee, shipModels.washington, shipModels.ohio,
			shipModels.losangeles, shipModels.thresher, flare, sonarPoint, torpedo, underwaterExplosion, null
		};
	}

	public GameObject GetPrefab(PrefabTypes prefabType)
	{
		return prefabs[(int)prefabType];
	}
}
