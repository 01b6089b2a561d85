using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game the way the engine would: a clean world, a fresh save folder, then Menu_Main.
public static class Harness
{
	public static void NewGame()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Restart();
	}

	// A new start of the program over the same save folder: statics go back to a fresh process.
	public static void Restart()
	{
		Host.Reset();
		typeof(SaveSingleton).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Game.currentState = GameStates.MAIN_MENU_START;
		LevelsLoader.currentLevel = Levels.UNDEFINED;
		Game_Resources.PlayerName = null;
		foreach (Type t in typeof(Game).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !t.ContainsGenericParameters) f.SetValue(null, null);
		Enemy.enemiesAtCurrentLevel.Clear();
		Flare.flaresInWater.Clear();
		Player.players.Clear();
		Player.playerCount = 0;
		HUD_BtnAlarmControl.isAlarmON = false;
		Time.timeScale = 1f;
		Scenes.Start();
	}

	// A new game, then a mission chosen and played from the menu as a player does.
	public static Player StartMission(string icon = "USA_1")
	{
		NewGame();
		Click("Btn_Missions");
		Click(icon);
		Click("Btn_Play");
		Host.Frame();
		return Player.Instance;
	}

	// Moves the submarine there at rest; two frames hold at least one physics step.
	public static void Place(Player p, Vector3 at)
	{
		p.transform.position = at;
		p.rigidbody.velocity = Vector3.zero;
		Host.Frame();
		Host.Frame();
	}

	public static void Click(string name)
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no active object " + name);
		UICamera.Notify(go, "OnClick", null);
		Host.Frame();
	}

	public static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no active object " + name);
		return go.GetComponent<T>();
	}

	public static bool Active(string name)
	{
		return GameObject.Find(name) != null;
	}

	public static void NoErrors()
	{
		Assert.Empty(Host.Exceptions);
	}
}
