/*
 * Static event hub. Each Trigger method raises its event only when it has subscribers. The start,
 * over, pause, unpause and restart triggers then set the Game state, so handlers still see the
 * previous state.
 */
using UnityEngine;

public class GameEvents
{
	public delegate void Evt();

	/// <summary>
	/// Static events keep their subscribers across scene loads, so each subscriber must unsubscribe
	/// itself when destroyed.
	/// </summary>
	public static event Evt GameStart;
	public static event Evt GameOver;
	public static event Evt GamePause;
	public static event Evt GameUnPause;
	public static event Evt GameRestart;
	
	public static event Evt Objective1Complete;
	public static event Evt Objective2Complete;
	public static event Evt Objective3Complete;

	public static event Evt EnemyKilled;

	public static event Evt PlayerAboveWater;
	public static event Evt PlayerUnderWater;

	// ---------- START ---------- // 
	public static void TriggerGameStart()
	{
		if (GameStart != null)
		{
			// With no subscribers the state stays unchanged, because SetState is inside the null
			// check.
			GameStart();
			Game.SetState(GameStates.GAME_STARTED);
		}
	}

	// ---------- OVER ---------- // 
	public static void TriggerGameOver()
	{
		if (GameOver != null)
		{
			// If a handler already set GAME_OVER, this SetState call returns early and
			// previousState is left alone.
			GameOver();
			Game.SetState(GameStates.GAME_OVER);
		}
	}

	// ---------- PAUSE ---------- // 
	public static void TriggerGamePause()
	{
		if (GamePause != null)
		{
			GamePause();
			Game.SetState(GameStates.GAME_PAUSED);
		}
	}

	// ---------- UNPAUSE ---------- // 
	public static void TriggerGameUnPause()
	{
		if (GameUnPause != null)
		{
			GameUnPause();
			Game.SetState(GameStates.GAME_STARTED);
		}
	}

	// ---------- RESTART ---------- // 
	public static void TriggerGameRestart()
	{
		if (GameRestart != null)
		{
			GameRestart();
			Game.SetState(GameStates.LOADING);
		}
	}

	// ---------- ENEMY KILLED ---------- // 
	public static void TriggerEnemyKilled()
	{
		if (EnemyKilled != null)
		{
			EnemyKilled();
		}
	}

	// ---------- OBJ1 ---------- // 
	public static void TriggerObjective1Complete()
	{
		if (Objective1Complete != null)
		{
			Objective1Complete();
		}
	}

	// ---------- OBJ2 ---------- // 
	public static void TriggerObjective2Complete()
	{
		if (Objective2Complete != null)
		{
			Objective2Complete();
		}
	}

	// ---------- OBJ3 ---------- // 
	public static void TriggerObjective3Complete()
	{
		if (Objective3Complete != null)
		{
			Objective3Complete();
		}
	}

	// ---------- SURFACING ---------- // 
	public static void TriggerPlayerAboveWater()
	{
		if (PlayerAboveWater != null)
		{
			PlayerAboveWater();
		}
	}

	// ---------- DIVING ---------- // 
	public static void TriggerPlayerUnderWater()
	{
		if (PlayerUnderWater != null)
		{
			PlayerUnderWater();
		}
	}
}
