/*
 * Drives a submarine's movement in the x/y plane through its Rigidbody. On the local player, HUD
 * sliders set target speeds, and each fixed step pushes the body toward them with clamped forces.
 * Remote copies instead ease toward the pose received through the Photon stream. The component
 * also switches gravity and drag when the sub crosses the water level, flips its facing and
 * mirrors its lights at speed thresholds, and scales bubble particles. It plays dive and slider
 * sounds and applies collision damage through Player. For the local player, Start must run before
 * FixedUpdate, because it finds the sliders, ship parts and water transform that later code
 * dereferences.
 */
using UnityEngine;

public class Stering : MonoBehaviour {
	public float MaxSpeed = 2f;
	public float MaxForce = 0.4f;
	public float MaxRotation = 25f;
	public float RotationSmoth = 0.2f;
	public bool useKeyboard = false;
	public Transform water;
	public bool showInfo = false;
	public float ShootDelay = 10f;

	public GameObject speedText;
	public ParticleSystem bubblesLeft;
	public ParticleSystem bubblesDown;
	/// <summary>
	/// Read from bubblesLeft in Start, then scaled each fixed step by the horizontal speed
	/// fraction.
	/// </summary>
	private float baseEmistionRate;
	private Vector2 speedFromTouch;
	public GameObject waterSplashParticle;
	float TotalGameTime;

	public Transform torpedoLaunch;
	public GameObject Torpedo;
	float shootTimePast = 10;

	[HideInInspector]
	public Vector3 currentVelocity = Vector3.zero;
	/// <summary>
	/// Dead band: when a velocity component is within ±velBuffer of its target, it is snapped to
	/// the target instead of being pushed by force.
	/// </summary>
	public float velBuffer = 0.01f;
	public float rotBuffer = 0.1f;

	private Vector3 force = Vector3.zero;
	private Vector3 gravity = Vector3.zero;
	private Quaternion baseRotation = Quaternion.identity;
	/// <summary>
	/// Target speeds in [-MaxSpeed, MaxSpeed], written only by the slider callbacks; a slider value
	/// of 0.5 maps to 0.
	/// </summary>
	float destSpeedX, destSpeedY;

	public UISlider sliderSetSpeedX;
	public UISlider sliderCurrentSpeedX;
	/// <summary>
	/// Slider values from the previous fixed step, compared each step so the slide sound plays only
	/// when a value changes.
	/// </summary>
	float sliderXLast;
	float sliderYLast;
	public UISlider sliderSetSpeedY;
	public UISlider sliderCurrentSpeedY;
	public UILabel labelX, labelY;

	public UIRoot Root_UI;

	Player player;
	HUD_EngineRoom.ShipPart steeringPart, balastPart;

	#region NetworkStuff
	/// <summary>
	/// Latest pose read by SerializeState; remote copies ease toward it in FixedUpdate.
	/// </summary>
	private Vector3 m_NetworkPosition;
	private Quaternion m_NetworkRotation;
	#endregion

	#region look
	private GameObject pointLightAnchor;
	/// <summary>
	/// Rest offsets of the light anchor captured in Awake; Update offsets the anchor from these by
	/// velocity.
	/// </summary>
	private float baseY, baseZ;
	public Look look;

	// dive
	private Vector3 lastPosition;
	/// <summary>
	/// Cooldown in seconds: after a dive sound, diveLogic skips its checks until one second of
	/// fixed time has passed.
	/// </summary>
	private float diveCnt = 0;


	public enum Look
	{
		Right,
		Left,
	};

	/// <summary>
	/// Left turns the body to face +x and Right to face -x, and the light children are mirrored to
	/// match; transName also forwards the side to player.RefreshName.
	/// </summary>
	public void SetLook(Look look, bool transName)
	{
		this.look = look;
		if (look == Look.Left) {
			changeLight(true);
			if(transName) {player.RefreshName(true);}
			this.transform.rotation = Quaternion.LookRotation (Vector3.right);
		} else {
			changeLight(false);
			if(transName) {player.RefreshName(false);}
			this.transform.rotation = Quaternion.LookRotation (Vector3.left);
		}
	}

	/// <summary>
	/// Forces the sign of each child's local x while keeping its magnitude (positive for left,
	/// negative for right), so repeated calls never toggle it back.
	/// </summary>
	void changeLight(bool left)
	{
		if (left) {
			for (int i = 0; i < pointLightAnchor.transform.childCount; i++) {
				Vector3 rot = pointLightAnchor.transform.GetChild (i).localPosition;
				rot.x = Mathf.Abs (rot.x) * 1f;
				pointLightAnchor.transform.GetChild (i).localPosition = rot;
			}
		} else {
			for (int i = 0; i < pointLightAnchor.transform.childCount; i++) {
				Vector3 rot = pointLightAnchor.transform.GetChild (i).localPosition;
				rot.x = Mathf.Abs (rot.x) * -1f;
				pointLightAnchor.transform.GetChild (i).localPosition = rot;
			}
		}
	}



	// ------------ Point Light ---------------
	float pointLimit = 3.1f;
	/// <summary>
	/// Multiplier on the vertical force: set to 0.98 on entering the water and eased back to 1
	/// while an upward pull toward the surface applies.
	/// </summary>
	float DragY = 1;
	#endregion

	void Awake()
	{
		// ------------ For Shadow Light Direction -------------------
		pointLightAnchor = gameObject.transform.FindChild ("PointLightAnchor").gameObject;
		baseY = pointLightAnchor.transform.localPosition.y;
		baseZ = pointLightAnchor.transform.localPosition.z;
		// Seeded so the first diveLogic compares against the spawn position.
		lastPosition = gameObject.transform.position;
	}

	// Use this for initialization
	void Start () {
		player = GetComponent<Player> ();
		// Runs for remote players too so facing, lights and bubbles match; everything after is
		// local-only UI wiring.
		SetLook (look, true);
		// Read before the local-player return so remote copies can also scale bubbles in
		// FixedUpdate.
		baseEmistionRate = bubblesLeft.emissionRate;
		if (!player.isLocalPlayer) return;

		if (steeringPart == null)
			steeringPart = HUD_EngineRoom.Instance.steeringPart;

		if (balastPart == null)
			balastPart = HUD_EngineRoom.Instance.balastPart;

		if (sliderSetSpeedX == null)
			sliderSetSpeedX = GameObject.Find ("slider_back_setSpeedX").GetComponent<UISlider> ();
		if (sliderCurrentSpeedX == null)
			sliderCurrentSpeedX = GameObject.Find ("slider_back_curSpeedX").GetComponent<UISlider> ();

		if (sliderSetSpeedY == null)
			sliderSetSpeedY = GameObject.Find ("slider_back_setSpeedY").GetComponent<UISlider> ();
		if (sliderCurrentSpeedY == null)
			sliderCurrentSpeedY = GameObject.Find ("slider_back_curSpeedY").GetComponent<UISlider> ();

		if (labelX == null)
			labelX = GameObject.Find ("LabelX").GetComponent<UILabel> ();
		if (labelY == null)
			labelY = GameObject.Find ("LabelY").GetComponent<UILabel> ();

		if (Root_UI == null)
			Root_UI = GameObject.Find ("Main-HUD").GetComponent<UIRoot> ();

		if (water == null)
			water = GameObject.Find ("WaterLevel").transform;


		// Targets change only through these callbacks, so arrow keys, damage resets, respawn and
		// NaturalStering all steer by writing slider values.
		sliderSetSpeedX.onChange.Add (new EventDelegate (this, "SliderSetSpeedX"));
		sliderSetSpeedY.onChange.Add (new EventDelegate (this, "SliderSetSpeedY"));

		// Kept so OnRespawn can restore the starting orientation.
		baseRotation = rigidbody.rotation;
		// Seeded so the first fixed step does not treat the initial slider values as a change and
		// play the slide sound.
		sliderXLast = sliderSetSpeedX.value;
		sliderYLast = sliderSetSpeedY.value;
	}

	// Update is called once per frame
	void Update () 
	{
		// The debug and arrow keys act on the local sub only.
		if (player.isLocalPlayer)
		{
			// Debug keys: 1 to 4 take 10 health from a ship part, Space hits Player.Instance for
			// 100, and LeftShift restores every ship part to 100.
			if (Input.GetKeyDown(KeyCode.Alpha1))
			{
				HUD_EngineRoom.Instance.sonarPart.health -= 10f;
			}

			if (Input.GetKeyDown(KeyCode.Alpha2))
			{
				HUD_EngineRoom.Instance.torpedoPart.health -= 10f;
			}

			if (Input.GetKeyDown(KeyCode.Alpha3))
			{
				HUD_EngineRoom.Instance.balastPart.health -= 10f;
			}

			if (Input.GetKeyDown(KeyCode.Alpha4))
			{
				HUD_EngineRoom.Instance.steeringPart.health -= 10f;
			}
		
			if (Input.GetKeyDown(KeyCode.Space))
			{
				Player.Instance.GetHit(100f);
			}
		
			if (Input.GetKeyDown(KeyCode.LeftShift))
			{
				HUD_EngineRoom.ShipPart[] damagedParts = HUD_EngineRoom.Instance.shipParts;
				foreach (HUD_EngineRoom.ShipPart part in damagedParts)
				{
					part.health = 100f;
				}
			}

			// Each key release moves a target slider by 0.1; because of the else-if chain only one
			// arrow counts per frame.
			if (Input.GetKeyUp (KeyCode.UpArrow)) {
				sliderSetSpeedY.value = sliderSetSpeedY.value + 0.1f;
			} else if (Input.GetKeyUp (KeyCode.DownArrow)) {
				sliderSetSpeedY.value = sliderSetSpeedY.value - 0.1f;
			} else if (Input.GetKeyUp (KeyCode.LeftArrow)) {
				sliderSetSpeedX.value = sliderSetSpeedX.value - 0.1f;
			} else if (Input.GetKeyUp (KeyCode.RightArrow)) {
				sliderSetSpeedX.value = sliderSetSpeedX.value + 0.1f;
			}
		}

		// The anchor's y moves against vertical velocity and its z with horizontal velocity (sign
		// flipped when facing left), reaching pointLimit at full speed. For example, velocity.y =
		// -2 with MaxSpeed 2 gives y = baseY + 3.1; the Lerp makes the anchor follow gradually.
		Vector3 target = pointLightAnchor.transform.localPosition;
		target.y = baseY + pointLimit * ((-rigidbody.velocity.y) / MaxSpeed);
		float left = 1;
		if (look == Look.Left) {
			left = -1;
		} else {
			left = 1;
		}
		target.z = baseZ + pointLimit * (left * rigidbody.velocity.x / MaxSpeed);
		pointLightAnchor.transform.localPosition = Vector3.Lerp (pointLightAnchor.transform.localPosition, target, Time.deltaTime);
	}

	/// <summary>
	/// Plays the dive sound when the sub goes from above to below the water between two fixed
	/// steps, using lastPosition from the end of the previous FixedUpdate. If the water transform
	/// is missing, it is looked up and the check waits a step.
	/// </summary>
	private void diveLogic()
	{
		diveCnt -= Time.fixedDeltaTime;
		if (diveCnt > 0) {
			return;
		}

		if (water == null) {
			water = GameObject.Find ("WaterLevel").transform;
			return;
		}

		if (lastPosition.y > water.position.y) {
			if (transform.position.y < water.position.y) {
				diveCnt = 1;
				player.SndManager.PlayDiveSfx ();
			}
		}
	}

	// Update is called once per fixed frame-rate frame
	void FixedUpdate () 
	{
		diveLogic ();

		if (!player.isLocalPlayer) 
		{
			UpdateNetworkedPosition();
			UpdateNetworkedRotation();
		}
		else
		{
			// A damaged part stops refreshing its current-speed slider and forces its set slider
			// to the centre, which makes that target speed 0.
			if (!steeringPart.isDamaged)
				SetSliderCurrentSpeedX ();
			else
				sliderSetSpeedX.value = 0.5f;
			if (!balastPart.isDamaged)
				SetSliderCurrentSpeedY ();
			else
				sliderSetSpeedY.value = 0.5f;

			// Slide sound strength is the distance from the centre scaled to 0..1, so both 0.8 and
			// 0.2 give 0.6.
			if (sliderSetSpeedX.value != sliderXLast) {
				float val = 0;
				if (sliderSetSpeedX.value >= 0.5f)
					val = (sliderSetSpeedX.value - 0.5f) / 0.5f;
				else {
					float v = 0.5f - sliderSetSpeedX.value;
					val = v / 0.5f;
				}
				player.SndManager.PlaySlideBtnSfx (val);
			}

			if (sliderSetSpeedY.value != sliderYLast) {
				float val = 0;
				if (sliderSetSpeedY.value >= 0.5f)
					val = (sliderSetSpeedY.value - 0.5f) / 0.5f;
				else {
					float v = 0.5f - sliderSetSpeedY.value;
					val = v / 0.5f;
				}
				player.SndManager.PlaySlideBtnSfx (val);
			}
			sliderXLast = sliderSetSpeedX.value;
			sliderYLast = sliderSetSpeedY.value;

			// The arguments matter only in keyboard mode.
			MovementManagement (0.0f, 0.0f);
		}

		// Mathf.Lerp clamps its t to [0,1], so any leftward speed gives 0 and stops the side
		// bubbles; x = 1 with MaxSpeed 2 gives 0.5. Remote copies use the networked
		// currentVelocity here.
		float value = Mathf.Lerp (0, 1, currentVelocity.x / MaxSpeed);

		bubblesLeft.startSpeed = value;
		bubblesLeft.emissionRate = baseEmistionRate * value;

		lastPosition = gameObject.transform.position;
	}

	private void UpdateNetworkedPosition () 
	{
		// Inside FixedUpdate, Time.deltaTime is the fixed step. At 0.02 s each step closes 20% of
		// the remaining gap, and rotation turns at up to 180 degrees per second.
		rigidbody.position = Vector3.Lerp(rigidbody.position, this.m_NetworkPosition, 10 * Time.deltaTime);
	}

	private void UpdateNetworkedRotation () 
	{
		transform.rotation = Quaternion.RotateTowards(transform.rotation, m_NetworkRotation, 180 * Time.deltaTime);
	}

	void OnGUI()
	{
		if (!player.isLocalPlayer) {
			return;
		}
		// The x label shows velocity times 8 rounded to a whole number; the y label shows one
		// decimal.
		labelX.text = string.Format("{0:0}", currentVelocity.x*8);
		labelY.text = string.Format("{0:0.0}", currentVelocity.y);
	}

	void MovementManagement (float horizontal = 0, float vertical = 0) 
	{
		// While input is refused, a dying or dead sub only receives a unit downward force each
		// step and is not steered.
		if (!player.AcceptsInput)
		{
			if (player.currentState == Player.PlayerStates.DYING || player.currentState == Player.PlayerStates.DEAD)
			{
				rigidbody.AddForce(Vector3.down);
			}

			return;
		}
			
		// Keyboard mode hides the HUD root, sets velocity directly from clamped inputs, and turns
		// to face the motion once squared speed exceeds 0.02.
		if (useKeyboard) 
		{
			Root_UI.gameObject.SetActive (false);
			if (Input.touchCount > 0) {
				horizontal = Mathf.Clamp (speedFromTouch.x, -MaxForce, MaxForce);
				vertical = Mathf.Clamp (speedFromTouch.y, -MaxForce, MaxForce);
			} else {
				horizontal = Mathf.Clamp (horizontal, -MaxForce, MaxForce);
				vertical = Mathf.Clamp (vertical, -MaxForce, MaxForce);
			}

			Quaternion toRotation = rigidbody.rotation;
			Quaternion targetRotation = Quaternion.Euler (0, 270, 0);

			rigidbody.velocity = new Vector3 (horizontal * MaxSpeed, vertical * MaxSpeed, 0);

			if (transform.position.y > water.position.y) {
				rigidbody.AddForce (gravity);
			}

			if (rigidbody.velocity.sqrMagnitude > 0.02f) {
				targetRotation = Quaternion.LookRotation (-rigidbody.velocity.normalized);
			}

			rigidbody.rotation = Quaternion.Slerp (toRotation, targetRotation, Time.deltaTime);

			Debug.LogError("use kayboard " + rigidbody.rotation);
		} 
		else 
		{	
			currentVelocity = rigidbody.velocity;

			force.x = destSpeedX;

			force.y = destSpeedY * DragY;

			force = force.normalized * MaxForce;

			// useGravity works as the above-water flag, so the surfacing actions run once per
			// crossing: event, gravity on, Y target centred, and a splash at the sub.
			if (rigidbody.position.y > water.position.y)
			{
				if (!rigidbody.useGravity)
				{
					Debug.Log("TriggerPlayerAboveWater");
					GameEvents.TriggerPlayerAboveWater();
				
					rigidbody.useGravity = true;

					sliderSetSpeedY.value = 0.5f;
					force.y = 0;

					GameObject splash = Instantiate(waterSplashParticle) as GameObject;	
					splash.transform.position = transform.position;

					// DragY is lowered only when the sub is more than 0.01 above the water.
					if (rigidbody.position.y > water.position.y + 0.01f)
					{
						DragY = 0.98f;
					}
				}
			}
			else
			{
				
				// Entering the water turns gravity off and sets mass 1, drag 2 and DragY 0.98;
				// later steps ease these back.
				if (rigidbody.useGravity)
				{
				Debug.Log("TriggerPlayerUnderWater");
					GameEvents.TriggerPlayerUnderWater();
					rigidbody.useGravity = false;
					rigidbody.mass = 1.0f;
					rigidbody.drag = 2.0f;
					DragY = 0.98f;

				}
				else
				{
					// While DragY is below 1, an upward force equal to the depth below the surface
					// applies (0.5 under gives 0.5 up). DragY lerps toward 1 and snaps there past
					// 0.999 or at the surface.
					if (DragY < 1.0f)
					{
						if (rigidbody.position.y < water.position.y)
						{
							rigidbody.AddForce(Vector3.up * (water.position.y - rigidbody.position.y));
						}

						DragY = Mathf.Lerp(DragY, 1f, Time.deltaTime);

						if (DragY > 0.999 || rigidbody.position.y >= water.position.y)
						{
							DragY = 1f;
						}
					}

					if (rigidbody.drag > 0.0f)
					{
						// Drag shrinks by about a 4·dt fraction per step (8% at a 0.02 s step) and
						// snaps to zero below 0.001.
						rigidbody.drag = Mathf.Lerp(rigidbody.drag, 0.0f, Time.deltaTime * 4);

						if (rigidbody.drag < 0.001)
						{
							rigidbody.drag = 0.0f;
							Debug.Log("Drag OFF");
						}
					}
				}
			}

			// Below y = -2 the downward bubbles play and the side bubbles rise; above it they stop
			// and the side bubbles sink.
			if (rigidbody.position.y > -2) {
				if (bubblesDown.isPlaying) {
					bubblesDown.Stop ();
					bubblesLeft.gravityModifier = 0.05f;
				}
			} else {
				if (bubblesDown.isStopped) {
					bubblesDown.Play ();
					bubblesLeft.gravityModifier = -0.05f;
				}
			} 


			currentVelocity = rigidbody.velocity;

			// Force is MaxForce times |gap|/(2·MaxSpeed) plus a 10% floor, clamped so it never
			// exceeds the gap. For example, target 2 from rest with defaults gives 0.4·0.5 + 0.04
			// = 0.24.
			float hMod = (destSpeedX - currentVelocity.x);
			float resistanceX = (destSpeedX - currentVelocity.x) / (MaxSpeed * 2);
			resistanceX = (resistanceX < 0) ? -resistanceX : resistanceX;

			float resistanceY = (destSpeedY - currentVelocity.y) / (MaxSpeed * 2);
			resistanceY = (resistanceY < 0) ? -resistanceY : resistanceY;

			if (hMod > velBuffer) { 
				rigidbody.AddForce (Mathf.Clamp(MaxForce * resistanceX + MaxForce * 0.1f, 0, hMod), 0, 0);
			} else if (hMod < -velBuffer) { 
				rigidbody.AddForce (Mathf.Clamp(-MaxForce * resistanceX - MaxForce * 0.1f , hMod, 0), 0, 0);
			} else {						
				currentVelocity = rigidbody.velocity;
				currentVelocity.x = destSpeedX;
				rigidbody.velocity = currentVelocity;
			}

			// Same scheme for the vertical axis.
			float vMod2 = destSpeedY - currentVelocity.y;

			if (vMod2 > velBuffer) {
				rigidbody.AddForce (0, Mathf.Clamp (MaxForce * resistanceY + MaxForce * 0.1f, 0, vMod2), 0);
			} else if (vMod2 < -velBuffer) {
				rigidbody.AddForce (0, Mathf.Clamp (-MaxForce * resistanceY - MaxForce * 0.1f, vMod2, 0), 0);
			} else {
				currentVelocity = rigidbody.velocity;
				currentVelocity.y = destSpeedY;
				rigidbody.velocity = currentVelocity;
			}

			currentVelocity = rigidbody.velocity;
			// The ±2 threshold keeps the sub from flipping facing while it drifts near zero
			// horizontal speed; it is reached at full speed with the default MaxSpeed of 2.
			if (currentVelocity.x >= 2 && look != Look.Right) {
				SetLook (Look.Right, false);
				Debug.Log ("Set Look Right");
			} 
			if (currentVelocity.x <= -2  && look != Look.Left) {
				SetLook (Look.Left, false);
				Debug.Log ("Set Look Left");
			}

			// Tilt angle is MaxRotation·(vy/MaxSpeed)·(vx/MaxSpeed): vx = 2 and vy = 1 give
			// 25·0.5·1 = 12.5 degrees about z.
			float yCalVel = currentVelocity.y / MaxSpeed;
			float xCalVel = currentVelocity.x / MaxSpeed;
			Vector3 dest;

			// Tilting is skipped while touching something, so it does not fight the contact.
			if (!inCollision)
			{
				if (look == Look.Left) {
					dest = Quaternion.Euler (0, 0, MaxRotation * (yCalVel * xCalVel)) * (Vector3.right);
				} else {
					dest = Quaternion.Euler (0, 0, MaxRotation * (yCalVel * xCalVel)) * (Vector3.left);
				}
					
				Quaternion direction = Quaternion.LookRotation (dest, Vector3.up);
				// When the rotation is far from the target (dot below 0.99), it turns at the full
				// step rate; near the target it is slowed by RotationSmoth.
				float dot = Quaternion.Dot(direction, rigidbody.rotation);

				if (dot < 0.99f)
				{
					rigidbody.MoveRotation(Quaternion.Slerp (rigidbody.rotation, direction, Time.fixedDeltaTime));
				}
				else
				{
					rigidbody.MoveRotation(Quaternion.Slerp (rigidbody.rotation, direction, this.RotationSmoth * Time.fixedDeltaTime));
				}

			}
		}
	}

	/// <summary>
	/// Set by collision enter and stay on the local player and cleared on exit; it blocks tilting.
	/// </summary>
	private bool inCollision = false;

	void OnCollisionEnter(Collision other)
	{
		if (player == null)
			return;
		if (!player.isLocalPlayer) {
			return;
		}

		inCollision = true;
		// Torpedo contacts still set inCollision but cause no damage or push here.
		if (other.collider.CompareTag(GameTags.Torpedo))
		{
			return;
		}
		
		// The second argument is 1 minus the larger speed fraction: full speed on either axis
		// gives 0, and at rest it is 1.
		float hMod = Mathf.Clamp01(Mathf.Abs(currentVelocity.x) / MaxSpeed);
		float vMod = Mathf.Clamp01(Mathf.Abs(currentVelocity.y) / MaxSpeed);

		player.GetHit(100f, 1.0f - ((hMod > vMod) ? hMod : vMod));
		
		for(int i=0; i<other.contacts.Length; i++) 
		{
			// Each contact adds a velocity change along its normal of 10% of the current speed,
			// summed over all contacts.
			rigidbody.AddForce(other.contacts[i].normal * rigidbody.velocity.magnitude * 0.1f, ForceMode.VelocityChange);
		}
	}

	void OnCollisionStay(Collision other)
	{
		if (player == null)
			return;
		if (!player.isLocalPlayer) {
			return;
		}

		// Lasting contact while moving faster than about 0.22 (squared speed above 0.05) deals 10
		// damage per second.
		if (currentVelocity.sqrMagnitude > 0.05f)
		{
			player.GetHit(10f * Time.deltaTime);
		}

		inCollision = true;
	}

	void OnCollisionExit(Collision other)
	{
		// Runs for every copy and clears any spin left from the contact.
		inCollision = false;
		rigidbody.angularVelocity = Vector3.zero;
	}

	/// <summary>
	/// Maps slider 0..1 to -MaxSpeed..MaxSpeed: 0.5 gives 0 and 0.75 gives 1 with the defaults.
	/// </summary>
	public void SliderSetSpeedX () {
		destSpeedX = Mathf.Lerp(-MaxSpeed, MaxSpeed, sliderSetSpeedX.value);
		return;
	}

	public void SetSliderCurrentSpeedX () {

		// Inverse of the target mapping, so the current-speed slider lines up with the set slider
		// when the sub is at its target speed.
		sliderCurrentSpeedX.value = currentVelocity.x / MaxSpeed * 0.5f + 0.5f;
		sliderCurrentSpeedX.ForceUpdate();

		return;
	}

	public void SliderSetSpeedY () {
		destSpeedY = Mathf.Lerp(-MaxSpeed, MaxSpeed, sliderSetSpeedY.value);
		return;
	}

	public void SetSliderCurrentSpeedY () {
		sliderCurrentSpeedY.value = (currentVelocity.y / MaxSpeed + 1) * 0.5f;
		sliderCurrentSpeedY.ForceUpdate();

		return;
	}

	private float SliderCalculateValue (float sliderVal01, float minVal, float maxVal) {
		return Mathf.Lerp(minVal, maxVal, sliderVal01);
	}

	/// <summary>
	/// Local only. useGravity is reset to false, so below the surface the next step skips the
	/// entering-water transition.
	/// </summary>
	public void OnRespawn()
	{
		if (player.isLocalPlayer)
		{
			// Reset Sliders.
			sliderSetSpeedX.value = 0.5f;
			sliderSetSpeedY.value = 0.5f;
			sliderCurrentSpeedX.value = 0.5f;
			sliderCurrentSpeedY.value = 0.5f;

			currentVelocity = Vector3.zero;
			rigidbody.velocity = currentVelocity;
			player.AcceptsInput = true;

			rigidbody.useGravity = false;
			rigidbody.angularVelocity = Vector3.zero;
			rigidbody.rotation = baseRotation;
			DragY = 1f;
			inCollision = false;
		}
	}

	/// <summary>
	/// Writes and reads must keep the same order: position, rotation, velocity.
	/// </summary>
	public void SerializeState(PhotonStream stream, PhotonMessageInfo info) 
	{
		if (stream.isWriting) 
		{
			stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);
			stream.SendNext(currentVelocity);
		} 
		else 
		{
			m_NetworkPosition = (Vector3)stream.ReceiveNext();
			m_NetworkRotation = (Quaternion)stream.ReceiveNext();
			currentVelocity = (Vector3)stream.ReceiveNext();
		}
	}

	/// <summary>
	/// Centring both set sliders makes both target speeds zero through their callbacks.
	/// </summary>
	public void NaturalStering()
	{
		sliderSetSpeedX.value = 0.5f;
		sliderSetSpeedY.value = 0.5f;
	}
}
