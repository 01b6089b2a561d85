/*
 * Moves a launched flare along a scripted underwater path and removes it when it rises past the
 * water level. Awake adds each flare to a shared static list and OnDestroy removes it. Start takes
 * the player's velocity and the launch direction as starting values. Each Update then sums a
 * decaying copy of the player velocity, a launch push that fades out, a constant force and a
 * circular wobble that grows over time. OnSerializeNetworkView exchanges the flare's position and
 * rotation, and UpdateSerialized eases the transform toward the received values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Flare : MonoBehaviour
{
	/// <summary>
	/// Shared by all flares. An entry lives from that flare's Awake to its OnDestroy.
	/// </summary>
	public static List<Flare> flaresInWater = new List<Flare>();
	[HideInInspector]
	public Transform cachedTransform;

	void Awake()
	{
		flaresInWater.Add(this);
		Debug.Log(flaresInWater.Count + " flaresInWater");
		cachedTransform = transform;
		pos = cachedTransform.position;

		// rotParticles must already be assigned in the inspector, because Awake reads it.
		particleTransform = rotParticles.transform;
	}

	Vector3 waterLevelPos;
	void Start()
	{
		waterLevelPos = GameObject.Find("WaterLevel").transform.position;

		storedPlayerVel = Player.Instance.rigidbody.velocity;
		// The orbit direction follows the sign of the player's horizontal speed; a speed of
		// exactly zero counts as positive.
		rotDir = (storedPlayerVel.x>=0)?1:-1;
		Vector3 dir = Vector3.Normalize(fireForce + storedPlayerVel);
		angle = Mathf.Atan2(dir.y, dir.x);

		cachedTransform.rotation = Quaternion.Euler(0, 270, 0);
		bubblesFront.rotation = Quaternion.LookRotation(new Vector3(-0.5f, 1, 0));
	}

	Vector3 velocity = Vector3.zero;
	Vector3 rotVec = Vector3.zero;
	public Vector3 forceConst = Vector3.zero;
	public Vector3 fireForce = new Vector3(-1, 1, 0);
	public float maxSpeed = 10;

	public ParticleSystem rotParticles;
	public Transform bubblesFront;
	private Transform particleTransform;

	public float rotWidth = 2, rotHeight = 2, rotStrength = 1;

	float timer = 0;
	public float maxRotTime = 6;

	Vector3 storedPlayerVel = Vector3.zero;
	Vector3 pos = Vector3.zero;
	float angle = 0;
	int rotDir = 1;

	[HideInInspector] public string flareHolder;

	void Update()
	{
		timer += Time.deltaTime;

		// The ramp climbs from 0 to 1 over maxRotTime. With maxRotTime 6, after 3 s it is 0.5, so
		// both the orbit's angular speed and its radius are at half.
		float rotParam = timer / maxRotTime;
		float rotParam_01 = ((rotParam>1)?1:rotParam);

		// The inherited player velocity loses about 2*deltaTime of its size each frame, so its
		// effect dies away over a few seconds.
		storedPlayerVel = Vector3.Lerp(storedPlayerVel, Vector3.zero, Time.deltaTime * 2);

		angle += Time.deltaTime * rotStrength * rotParam_01 * rotDir;

		rotVec.x = Mathf.Cos(angle)*rotWidth*rotParam_01;
		rotVec.y = Mathf.Sin(angle)*rotHeight*rotParam_01;

		velocity += forceConst * Time.deltaTime;
		velocity = Vector3.ClampMagnitude(velocity, maxSpeed);

		pos += (storedPlayerVel + velocity) * Time.deltaTime;

		// The launch push eases out over the first half second: at timer 0.25 the lerp factor is
		// sin(pi/4) ≈ 0.71, which leaves about 29% of the push.
		pos += Vector3.Lerp(fireForce + storedPlayerVel, Vector3.zero, Mathf.Sin(Mathf.Clamp01(timer * 2)*(Mathf.PI/2))) * Time.deltaTime;

		// rotVec already carries rotParam_01, so the offset grows with its square: at 0.5 it is a
		// quarter of full size.
		cachedTransform.position = pos + rotVec * rotParam_01;

		particleTransform.rotation = Quaternion.Euler(0,0,angle*Mathf.Rad2Deg);

		// Crossing above the water destroys the flare, and OnDestroy then removes it from
		// flaresInWater.
		if(cachedTransform.position.y > waterLevelPos.y)
		{
			Destroy(this.gameObject);
		}
	}

	void OnDestroy()
	{
		flaresInWater.Remove(this);
		Debug.Log(flaresInWater.Count + " flaresInWater");
	}

	public void Remove()
	{
		Destroy(this.gameObject);
	}

	Vector3 syncEndPosition = Vector3.zero;
	Quaternion syncEndRotation = Quaternion.identity;

	void UpdateSerialized()
	{
		cachedTransform.position = Vector3.Lerp(cachedTransform.position, this.syncEndPosition, Time.deltaTime * 10);
		cachedTransform.rotation = Quaternion.Lerp(cachedTransform.rotation, this.syncEndRotation, Time.deltaTime * 10);
	}

	void OnSerializeNetworkView(BitStream stream)
	{
		// The owner writes its current transform. Receivers only store targets, which
		// UpdateSerialized approaches by 10*deltaTime each call.
		if (stream.isWriting)
		{
			Vector3 pos = cachedTransform.position;
			Quaternion rot = cachedTransform.rotation;

			stream.Serialize(ref pos);
			stream.Serialize(ref rot);
		}
		else
		{
			Vector3 pos = Vector3.zero;
			Quaternion rot = Quaternion.identity;
			stream.Serialize(ref pos);  // pos gets filled with new data
			stream.Serialize(ref rot);

			this.syncEndPosition = pos;
			this.syncEndRotation = rot;
		}
	}
}
