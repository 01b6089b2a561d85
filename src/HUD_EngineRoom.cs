/*
 * Tracks the health of four ship parts, sonar, torpedo, ballast and steering, and shows each one
 * on the HUD as a label, a tinted sprite and a pulsing colour tween. Setting a part's health
 * recolours it and switches its damaged state at damageThreshold. That state in turn writes the
 * part's flag in HUD_BtnAlarmControl.alarms and starts or stops its alert screen. The Repair
 * methods are meant to be called every frame while a repair button is held.
 */
using System;
using UnityEngine;

public class HUD_EngineRoom : MonoBehaviour, IHUD_Tab
{
	[Serializable]
	public class ShipPart
	{
		public Alert_Screen alertScreen;

		public AlarmParts alarmPart;

		public GameObject spritePart;

		public UILabel labelHealth;

		private UISprite sprite;

		private TweenColor tweenColor;

		public float repairSpeed = 10f;

		public float damageThreshold = 39f;

		private float _health = 100f;

		private bool _isDamaged;

		private Color color = Color.white;

		private float duration = 2f;

		private string stringFormat = "{0:00.0}";

		/// <summary>
		/// Clamped to 0–100, and the sprite, label, tween and fields must all be set first, so Init
		/// fetches them before it assigns anything.
		/// </summary>
		public float health
		{
			get
			{
				return _health;
			}
			set
			{
				_health = Mathf.Clamp(value, 0f, 100f);
				if (_health >= damageThreshold && _health <= 90f)
				{
					// The tint runs from red at the threshold to white at 90; with the threshold
					// at 39, health 64.5 gives t = 25.5 / 51 = 0.5, halfway between the two. Above
					// 90 only the alpha is changed.
					color = Color.Lerp(Color.red, Color.white, (_health - damageThreshold) / (90f - damageThreshold));
				}
				else if (_health < damageThreshold)
				{
					color = Color.red;
				}
				if (_health >= 80f)
				{
					// Fades the tint out over the top 20 points: health 90 gives alpha 0.5, and
					// 100 gives 0.
					color.a = Mathf.Lerp(1f, 0f, (_health - 80f) * 0.05f);
				}
				// Two integer digits and one decimal, so 7.5 shows as "07.5".
				labelHealth.text = string.Format(stringFormat, health);
				if (_health <= damageThreshold)
				{
					// The pulse speeds up as health falls: 2 s at the threshold, 0.5 s at zero,
					// and 1.25 s at half the threshold.
					duration = Mathf.Lerp(0.5f, 2f, _health / damageThreshold);
					tweenColor.duration = duration;
					if (!isDamaged)
					{
						isDamaged = true;
					}
				}
				else if (isDamaged)
				{
					isDamaged = false;
				}
				sprite.color = color;
			}
		}

		public bool isDamaged
		{
			get
			{
				return _isDamaged;
			}
			set
			{
				// Marking a part damaged pulls its health down to the threshold; clearing it lifts
				// health to just above the threshold. Either way health and the damaged state stay
				// consistent.
				if (value)
				{
					if (health > damageThreshold)
					{
						health = damageThreshold;
					}
					HUD_BtnAlarmControl.Instance.alarms[(int)alarmPart] = true;
					tweenColor.PlayForward();
					if (alertScreen != null)
					{
						alertScreen.StartTween();
					}
					Debug.Log("isDamaged.get");
				}
				else
				{
					if (health <= damageThreshold)
					{
						health = damageThreshold + 0.1f;
					}
					HUD_BtnAlarmControl.Instance.alarms[(int)alarmPart] = false;
					tweenColor.enabled = false;
					if (alertScreen != null)
					{
						alertScreen.StopTween();
					}
					Debug.Log("isDamaged.set");
				}
				// Assigned last, so the nested health setter that runs above still reads the old
				// state.
				_isDamaged = value;
			}
		}

		public ShipPart(AlarmParts alarmPart)
		{
			this.alarmPart = alarmPart;
		}

		/// <summary>
		/// Must run before health or isDamaged is set; it also turns the alarm flag and alert
		/// screen off by clearing isDamaged.
		/// </summary>
		public void Init()
		{
			sprite = spritePart.GetComponent<UISprite>();
			tweenColor = spritePart.GetComponent<TweenColor>();
			tweenColor.enabled = false;
			health = 100f;
			isDamaged = false;
		}

		public void Repair()
		{
			// Expects a Player instance to exist. At repairSpeed 10 and 60 frames per second, each
			// call adds about 0.17 health, so a full repair from 0 takes 10 seconds.
			if (Player.Instance.currentState != Player.PlayerStates.DEAD && Player.Instance.currentState != Player.PlayerStates.DYING && health < 100f)
			{
				health += repairSpeed * Time.deltaTime;
			}
		}

		public void RepairMax()
		{
			if (health < 100f)
			{
				health = 100f;
			}
		}
	}

	private static HUD_EngineRoom _Instance;

	[NonSerialized]
	public ShipPart[] shipParts;

	public ShipPart sonarPart = new ShipPart(AlarmParts.SONAR);

	public ShipPart torpedoPart = new ShipPart(AlarmParts.TORPEDO);

	public ShipPart balastPart = new ShipPart(AlarmParts.BALAST);

	public ShipPart steeringPart = new ShipPart(AlarmParts.STEERING);

	private UIWidget _widget;

	/// <summary>
	/// Resolved through HUD_Items rather than by searching the scene, so it needs HUD_Items to be
	/// present.
	/// </summary>
	public static HUD_EngineRoom Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = HUD_Items.Instance.engineTab;
			}
			return _Instance;
		}
	}

	private void Awake()
	{
		// Built in Awake from the four serialized parts, in sonar, torpedo, ballast, steering
		// order.
		shipParts = new ShipPart[4]
		{
			sonarPart,
			torpedoPart,
			balastPart,
			steeringPart
		};
		foreach (ShipPart shipPart in shipParts)
		{
			shipPart.Init();
		}
	}

	public void ShowTab()
	{
		// This tab hides by alpha only, so its widgets stay active while it is hidden.
		widget.alpha = 1f;
	}

	public void HideTab()
	{
		widget.alpha = 0f;
	}

	public UIWidget widget
	{
		get
		{
			if (!_widget)
			{
				_widget = GetComponent<UIWidget>();
			}
			return _widget;
		}
	}

	public void ToggleTab()
	{
		if (UIToggle.current.value)
		{
			ShowTab();
		}
		else
		{
			HideTab();
		}
		GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>().PlayClickBtnSfx();
	}

	public void RepairSonar()
	{
		sonarPart.Repair();
	}

	public void RepairTorpedo()
	{
		torpedoPart.Repair();
	}

	public void RepairBalast()
	{
		balastPart.Repair();
	}

	public void RepairSteering()
	{
		steeringPart.Repair();
	}

	GameObject IHUD_Tab.gameObject
	{
		get
		{
			return base.gameObject;
		}
	}
}
