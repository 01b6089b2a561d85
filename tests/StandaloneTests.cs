// Small scenes built as Unity loads one (the first depth test and the big map test play a mission), driving the real game classes.
using System;
using DL = LightsManager.DynamicLight;
using UnityEngine;
using Xunit;

/// <summary>
/// Most tests call Host.Reset, build inactive roots, wire components onto them and only then
/// activate them with Go, so the components run with their fields already set.
/// </summary>
public class StandaloneTests
{
	static GameObject Root(string name, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = Scenes.Root(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}
	static void Go(params GameObject[] roots) { foreach (GameObject r in roots) r.SetActive(true); }
	static void Move(GameObject go, float x, float y) { go.transform.position = new Vector3(x, y, 0f); }
	/// <summary>
	/// Floats are compared to three decimal places, vectors by a distance under 0.001, and colours
	/// by red, green and blue only, ignoring alpha.
	/// </summary>
	static void Near(float e, float a) { Assert.Equal(e, a, 3); }
	static void Near(Vector3 e, Vector3 a) { Assert.True((e - a).magnitude < 1e-3f, "expected " + e + " got " + a); }
	static void Near(Color e, Color a) { Near(e.r, a.r); Near(e.g, a.g); Near(e.b, a.b); }

	// Depth scripts on a level: Up at y 0, Down at y -100, the sub as target.
	static LightsManager Depth(GameObject level, Transform sub, params DL[] lights)
	{
		// Up keeps the level root's y of 0 and Down goes to y -100, so depth runs from 0 at y 0 to
		// 1 at y -100.
		Transform up = Scenes.Child(level, "Up").transform, down = Scenes.Child(level, "Down").transform;
		down.position = new Vector3(0f, -100f, 0f);
		LightsManager lm = level.AddComponent<LightsManager>();
		lm.sharedPoints = new LightsManager.TransformPoints { targetPoint = sub, startPoint = up, endPoint = down };
		lm.dynamicLights = lights;
		return lm;
	}
	/// <summary>
	/// Level looks up the Up and Down children with transform.Find, so it relies on Depth having
	/// created them first.
	/// </summary>
	static LightLevel Level(GameObject level, Transform sub)
	{
		LightLevel ll = level.AddComponent<LightLevel>();
		ll.Up_point = level.transform.Find("Up"); ll.Down_point = level.transform.Find("Down");
		ll.target = sub; ll.sceneLight = Scenes.Add<Light>(level, "Sun");
		ll.up_ambient = new Color(0.4f, 0.4f, 0.4f); ll.down_ambient = new Color(0f, 0f, 0.1f);
		return ll;
	}

	// Diving in a mission dims the light and the background and draws the linear fog in; the screen-colour effect stays on.
	[Fact]
	public void DivingDimsLightsFogAndBackground()
	{
		Player p = Harness.StartMission();
		LightLevel ll = Harness.Find<LightLevel>("Atmosphere");
		Camera cam = Cameras.Instance.cam_Game;
		foreach (float y in new[] { -15f, -45f })
		{
			Harness.Place(p, new Vector3(10f, y, 0f));
			Host.Run(5f);
			// The expected fraction comes from the game camera's height, not the player's: at
			// camera y -30, f is 0.5, intensity 0.25 and fog end 35.
			float f = cam.transform.position.y / -60f;
			Near(Mathf.Lerp(0.5f, 0f, f), ll.sceneLight.intensity);
			Near(Color.Lerp(ll.up_camera, ll.down_camera, f), cam.backgroundColor);
			Near(Mathf.Lerp(50f, 20f, f), RenderSettings.fogEndDistance);
		}
		Assert.Equal(FogMode.Linear, RenderSettings.fogMode);
		Assert.True(Harness.Find<RenderFx_ScreenColor>("Main Camera").enabled);
		Harness.NoErrors();
	}

	// Ambient without light (also at level start once the player exists, sub below Down), no camera
	// rig; linear fog moves its end distance.
	[Fact]
	public void DepthFollowsOnlyTheSwitchedOnParts()
	{
		Host.Reset();
		GameObject sub = Root("Sub", 0f, -150f), level = Root("Level");
		// Setting Player.Instance makes the player exist when the level starts, which is the case
		// the comment above describes.
		Player.Instance = Root("Player").AddComponent<Player>();
		RenderSettings.fogMode = FogMode.Linear;
		Depth(level, sub.transform);
		LightLevel ll = Level(level, sub.transform);
		// With light and background animation off, intensity must stay at its set 0.9 at every
		// depth.
		ll.animLight = ll.animBG = false;
		ll.sceneLight.intensity = 0.9f;
		SceneColors sc = level.AddComponent<SceneColors>();
		sc.underWaterBGParams.material = new Material();
		sc.fogParams.linearEnd_from_to = new Vector2(50f, 20f);
		sc.animFog = true;
		Go(sub, level);
		Host.Frame();
		// The sub at -150 lies past Down at -100, so the values sit at the down end: down_ambient
		// and fog end 20.
		Near(ll.down_ambient, RenderSettings.ambientLight);
		Near(20f, RenderSettings.fogEndDistance);
		Move(sub, 0f, -50f);
		Host.Frame();
		// At y -50 the fraction is 0.5, so ambient is the midpoint and fog end is Lerp(50, 20,
		// 0.5) = 35.
		Near(Color.Lerp(ll.up_ambient, ll.down_ambient, 0.5f), RenderSettings.ambientLight);
		Near(35f, RenderSettings.fogEndDistance);
		Near(0.9f, ll.sceneLight.intensity);
		Harness.NoErrors();
	}

	// Unanimated light, empty light slot, no background material: left alone. A second
	// camera rig removes itself; a material's unsupported shader turns the screen effect off and
	// the assigned material is kept.
	[Fact]
	public void DepthLeavesIncompletePartsAloneAndScreenEffectNeedsShader()
	{
		Host.Reset();
		GameObject sub = Root("Sub", 0f, -50f), a = Root("Level"), rigA = Root("CamerasA"), rigB = Root("CamerasB");
		Light fixedLight = Scenes.Add<Light>(a, "Fixed");
		fixedLight.intensity = 0.7f; fixedLight.color = Color.red;
		// One entry has a light but no animation and the other animates with no light; neither may
		// change anything.
		Depth(a, sub.transform, new DL { light = fixedLight, setLight = true }, new DL { animLight = true });
		a.AddComponent<SceneColors>().animFog = true;
		// The fog colour is captured before start so that it can be shown to be unchanged.
		Color fog = RenderSettings.fogColor;
		Cameras first = rigA.AddComponent<Cameras>();
		// A second Cameras component is added so that the one on rigB removes itself and Instance
		// stays the first.
		rigB.AddComponent<Cameras>();
		RenderFx_ScreenColor fx = Scenes.Add<RenderFx_ScreenColor>(rigA, "Camera_Game");
		fx.shader = Shader.Find("FX/New");
		fx.renderMaterial = new Material(Shader.Find("FX/Old"));
		Material assigned = fx.renderMaterial;
		// Marking the material's shader unsupported is what makes the screen effect switch itself
		// off.
		assigned.shader.isSupported = false;
		Go(sub, a, rigA, rigB);
		Host.Run(0.1f);
		Near(0.7f, fixedLight.intensity);
		Near(Color.red, fixedLight.color);
		Near(fog, RenderSettings.fogColor);
		Assert.True(GameObject.Find("CamerasB") == null && Cameras.Instance == first);
		Assert.True(!fx.enabled && fx.renderMaterial == assigned && assigned != null);
		Harness.NoErrors();
	}

	// Mini map: level from (0,-100) to (400,0).
	static T Map<T>(GameObject map, GameObject target) where T : MiniMapManager
	{
		T mm = map.AddComponent<T>();
		// Start is at (0,-100) and End at (400,0), giving a 400 by 100 level.
		mm.startLevelPos = Root("Start", 0f, -100f).transform; mm.endLevelPos = Root("End", 400f).transform; mm.targetMapAt = target.transform;
		mm.targetPointer = Scenes.Add<UIWidget>(map, "Dot");
		mm.terrainTexture = Scenes.Add<UITexture>(map, "Terrain");
		Go(mm.startLevelPos.gameObject, mm.endLevelPos.gameObject);
		return mm;
	}

	// Window half the 200x100 terrain: centred mid-level; dot off centre near the start, at the edge past the end.
	[Fact]
	public void MiniMapDotAndWindowFollowThePlayer()
	{
		Host.Reset();
		GameObject map = Root("MiniMap"), sub = Root("Sub");
		MiniMapManager mm = Map<MiniMapManager>(map, sub);
		mm.terrainTexture.width = 200; mm.terrainTexture.height = 100;
		Go(map, sub);
		// Each case lists sub x and y, expected dot x and y, then uv x=y. At (40,-100) the level
		// fraction is (0.1, 0), the window clamps to uv 0 with its centre at 0.25, and the dot
		// offset is (0.1-0.25)/0.5*200 = -60 and (0-0.25)/0.5*100 = -50.
		foreach (float[] c in new[] { new[] { 200f, -50f, 0f, 0f, 0.25f }, new[] { 40f, -100f, -60f, -50f, 0f }, new[] { 600f, 0f, 100f, 50f, 0.5f } })
		{
			Move(sub, c[0], c[1]);
			Host.Frame();
			Near(new Vector3(c[2], c[3], 0f), mm.targetPointer.cachedTransform.localPosition);
			Rect uv = mm.terrainTexture.uvRect;
			// The uv width stays at 0.5 in every case, because the window covers half the terrain.
			Assert.Equal(new[] { c[4], c[4], 0.5f }, new[] { uv.x, uv.y, uv.width });
		}
		Harness.NoErrors();
	}

	// Big map in a mission (level (-100,-90) to (200,0)): its lines stopped at two other places aim at two other points; then they hide, the map zooms to a quarter.
	[Fact]
	public void BigMapStopXThenYSetsTheTarget()
	{
		// Two wait times stop the sweeping lines at different places, so the target is checked at
		// two different points.
		foreach (float t in new[] { 1f, 3f })
		{
			Harness.StartMission();
			BigMapManager bm = Harness.Find<BigMapManager>("BigMap");
			Host.Run(t);
			float x = bm.verticalLine.leftAnchor.relative;
			Harness.Click("Btn_StopX");
			Host.Run(t / 2f);
			float y = bm.horizontalLine.topAnchor.relative;
			Harness.Click("Btn_StopY");
			// The target is the level box mapped from the anchors' relatives, for example x 0.5
			// and y 0.5 give (50,-45).
			Near(new Vector3(-100f + 300f * x, -90f + 90f * y, 0f), bm.targetMapAt.position);
			Host.Run(3f);
			// Three seconds after the second stop, both lines are fully transparent and the map
			// scale has settled just under 0.25.
			Assert.Equal(0f, bm.verticalLine.alpha + bm.horizontalLine.alpha);
			Assert.InRange(bm.mapScale, 0.248f, 0.25f);
			// Each loop pass plays its own mission, so errors are checked per run.
			Harness.NoErrors();
		}
	}

	// The camera is aimed at the spawn point once; the sprite faces the way it looks.
	[Fact]
	public void AmbientObjectsMove()
	{
		Host.Reset();
		GameObject cam = Root("Camera"), bubble = Root("Bubble"), rock = Root("Rock", 3f, 4f), lamp = Root("Lamp"), sprite = Root("Sprite");
		GameObject blast = Root("Blast"), hint = Root("TouchHint"), spawn = Root("Spawn", 5f, -10f), sub = Root("Sub");
		cam.AddComponent<LookAtStatic>().target = spawn.transform;
		Scenes.Child(bubble, "b1"); Scenes.Child(bubble, "b2");
		// The bubble root is left out of Go; the explicit Lunch call below is what activates it.
		bubble.AddComponent<BubbleCamera>().Speed = 2f;
		rock.AddComponent<Levitate>().amplitude = new Vector3(0f, 2f, 0f);
		lamp.AddComponent<LightBlip>().asyncBlip = false;
		sprite.AddComponent<LookAtCamera>().cameraTransform = cam.transform;
		blast.AddComponent<DeleteAfterTime>().liveTime = 1f;
		hint.AddComponent<TouchSteer>();
		SpawnPoint sp = spawn.AddComponent<SpawnPoint>();
		sp.objectToSpawn = sub.transform; sp.spawnRotation = new Vector3(0f, 90f, 0f);
		Go(cam, rock, lamp, sprite, blast, hint, spawn, sub);
		bubble.GetComponent<BubbleCamera>().Lunch();
		float x0 = bubble.transform.localPosition.x;
		// Lunch places the bubble at an x in [-6, 7).
		Assert.True(bubble.activeSelf && x0 >= -6f && x0 < 7f);
		Host.Run(0.9f);
		// At 0.9 s the blast with liveTime 1 still exists; by 1.1 s it is gone, while the touch
		// hint lasts past 2.1 s.
		Assert.True(blast != null && hint != null);
		Near(new Vector3(5f, -10f, 0f).normalized, cam.transform.forward);
		Host.Run(0.2f);
		float t = Time.timeSinceLevelLoad;
		Assert.True(blast == null && hint != null);
		// The bubble rises from y -6 at Speed 2 and sways by sin t around x0.
		Near(new Vector3(x0 + Mathf.Sin(t), -6f + 2f * t, 0f), bubble.transform.localPosition);
		foreach (Transform b in bubble.transform)
			Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(0f, b.localRotation.eulerAngles.z)), 15f * t - 0.1f, 35f * t);
		Near(new Vector3(3f, 4f + 2f * Mathf.Sin(t), 0f), rock.transform.position);
		// With asyncBlip off, the lamp intensity follows sin 2t between 0.1 and 0.6.
		Near(Mathf.Lerp(0.1f, 0.6f, (Mathf.Sin(2f * t) + 1f) * 0.5f), lamp.GetComponent<Light>().intensity);
		Near(cam.transform.forward, sprite.transform.forward);
		Near(spawn.transform.position, sub.transform.position);
		Near(90f, sub.transform.eulerAngles.y);
		Host.Run(1f);
		Assert.True(hint == null);
		Harness.NoErrors();
	}

	// Respawn keeping rotation, a spawn point with nothing to place, levitation on X (cosine) and Y.
	[Fact]
	public void AmbientBranches()
	{
		Host.Reset();
		GameObject spawn = Root("Spawn", 5f, -10f), empty = Root("EmptySpawn"), sub = Root("Sub"), rock = Root("Rock", 3f, 4f);
		SpawnPoint sp = spawn.AddComponent<SpawnPoint>();
		// With useSpawnRotation off, the sub keeps its 30 degree yaw through spawn and respawn.
		sp.objectToSpawn = sub.transform; sp.useSpawnRotation = false;
		// The spawn point with nothing to place must run without logging an error.
		empty.AddComponent<SpawnPoint>();
		sub.transform.rotation = Quaternion.Euler(0f, 30f, 0f);
		Levitate lev = rock.AddComponent<Levitate>();
		lev.amplitude = new Vector3(1f, 2f, 0f); lev.X = true;
		Go(spawn, empty, sub, rock);
		Host.Run(0.5f);
		float t = Time.timeSinceLevelLoad;
		// Levitation on X uses the cosine: x is 3 + cos t, beside y 4 + 2 sin t.
		Near(new Vector3(3f + Mathf.Cos(t), 4f + 2f * Mathf.Sin(t), 0f), rock.transform.position);
		Move(sub, 50f, 50f);
		// The sub is moved away first, so the respawn has to bring it back.
		sp.ReSpawn();
		Host.Frame();
		Near(spawn.transform.position, sub.transform.position);
		Near(30f, sub.transform.eulerAngles.y);
		Harness.NoErrors();
	}

	// Ticked once: mirrored on X, renamed Btn1.. (not grandchildren), boxes cleared; a second
	// tick restores; with no container nothing is renamed.
	static string Names(Transform t) { string r = ""; foreach (Transform c in t) r += c.name + " "; return r; }

	[Fact]
	public void EditorToolsMirrorAndRenameChildren()
	{
		Host.Reset();
		GameObject items = Root("Formation"), btns = Root("Buttons");
		Scenes.Child(items, "A").transform.localPosition = new Vector3(1f, 2f, 3f);
		Scenes.Child(items, "B").transform.localPosition = new Vector3(-4f, 5f, 6f);
		Scenes.Child(Scenes.Child(btns, "x"), "Icon"); Scenes.Child(btns, "y"); Scenes.Child(btns, "z");
		ReflectLocalPositions reflect = items.AddComponent<ReflectLocalPositions>();
		RenameChildren_Utils rename = btns.AddComponent<RenameChildren_Utils>(), lone = items.AddComponent<RenameChildren_Utils>();
		rename.container = btns.transform; rename.newName = "Btn";
		Go(items, btns);
		Host.Frame();
		// The flags are set only after the first frame; the tools act on them and clear them.
		reflect.reposition = rename.rename = lone.rename = true;
		Host.Run(0.1f);
		Near(new Vector3(-1f, 2f, 3f), items.transform.GetChild(0).localPosition);
		Near(new Vector3(4f, 5f, 6f), items.transform.GetChild(1).localPosition);
		// Expected: Buttons' children renamed Btn1 to Btn3, the grandchild Icon unchanged, and the
		// Formation children kept as A and B because lone has no container.
		Assert.Equal("Btn1 Btn2 Btn3 Icon A B", Names(btns.transform) + Names(btns.transform.GetChild(0)) + Names(items.transform).TrimEnd());
		Assert.False(reflect.reposition || rename.rename || lone.rename);
		// Mirroring a second time restores the original x of 1.
		reflect.reposition = true;
		Host.Frame();
		Near(new Vector3(1f, 2f, 3f), items.transform.GetChild(0).localPosition);
		Harness.NoErrors();
	}

	// Holding right for 3 s moves the owner 30 to the right.
	[Fact]
	public void LegacyServerSteeringAndLevelLoad()
	{
		Host.Reset();
		string built = null;
		// Host.Scenes is filled with the Levels names so a level index resolves to a name, and
		// SceneBuilder records that name and builds ArenaRoot.
		Host.Scenes.AddRange(Enum.GetNames(typeof(Levels)));
		Host.SceneBuilder = name => { built = name; Go(Root("ArenaRoot")); };
		GameObject net = Root("NetworkManager"), sub = Root("Sub");
		net.AddComponent<RequireNetwork>();
		sub.AddComponent<NetworkView>();
		sub.AddComponent<Steering_Network>();
		Go(net, sub);
		// RequireNetwork with no existing connection starts a server.
		Assert.Equal(NetworkPeerType.Server, Network.peerType);
		Host.Run(0.5f);
		// Without input the sub does not drift.
		Near(Vector3.zero, sub.transform.position);
		Host.SetAxis("Horizontal", 1f);
		Host.Run(3f);
		// The position is captured before the level load destroys the sub; it is checked at the
		// end.
		Vector3 moved = sub.transform.position;
		NetworkLevelLoader.Instance.LoadLevel(Levels.Multiplayer_Arena);
		// The message queue is stopped while loading, is still stopped one frame after the load,
		// and resumes the frame after that.
		Assert.False(Network.isMessageQueueRunning);
		Host.Frame();
		Assert.Equal("Multiplayer_Arena", built);
		// The old scene's sub is destroyed and the built arena root exists.
		Assert.True(Application.loadedLevel == (int)Levels.Multiplayer_Arena && sub == null && GameObject.Find("ArenaRoot") != null);
		Assert.False(Network.isMessageQueueRunning);
		Host.Frame();
		Assert.True(Network.isMessageQueueRunning && Network.isServer);
		Harness.NoErrors();
		Near(new Vector3(30f, 0f, 0f), moved);
	}

	// A row connects on click (empty: nothing); a client starts no server; a moving touch steers.
	[Fact]
	public void LegacyClientRowAndTouchSteering()
	{
		Host.Reset();
		GameObject row = Root("Row"), sub = Root("Sub"), late = Root("NetworkManager");
		Network_Game game = row.AddComponent<Network_Game>();
		game.nameLabel = Scenes.Label(row, "Name"); game.playersLabel = Scenes.Label(row, "Players");
		sub.AddComponent<NetworkView>();
		sub.AddComponent<Steering_Network>().Speed = 1f;
		late.AddComponent<RequireNetwork>();
		Go(row, sub);
		// Clicking the row before it has been filled leaves the peer disconnected.
		Harness.Click("Row");
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
		game.Fill(new HostData { gameName = "Depths", connectedPlayers = 1, playerLimit = 4 });
		// Fill shows the game name and players as connected/limit.
		Assert.Equal("Depths 1/4", game.nameLabel.text + " " + game.playersLabel.text);
		Harness.Click("Row");
		// The network manager is activated only after the row has connected, and it starts no
		// server of its own.
		Go(late);
		Assert.Equal(NetworkPeerType.Client, Network.peerType);
		// A stationary touch does not steer, even with a delta.
		Host.Touches.Add(new Touch { phase = TouchPhase.Stationary, deltaPosition = new Vector2(0f, 60f) });
		Host.Run(0.5f);
		Assert.Equal(Vector3.zero, sub.transform.position);
		// A moving touch steers, moving the sub 1 unit in one frame at Speed 1.
		Host.Touches[0] = new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0f, 60f) };
		Host.Frame();
		Near(1f, sub.transform.position.magnitude);
		Harness.NoErrors();
	}
}
