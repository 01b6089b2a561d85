using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class EnemyTests
{
	readonly ITestOutputHelper output;
	public EnemyTests(ITestOutputHelper o) { output = o; }

	static Player Start(string icon)
	{
		Harness.NewGame();
		Harness.Click("Btn_Missions");
		Harness.Click(icon);
		Harness.Click("Btn_Play");
		Host.Frame();
		return Player.Instance;
	}
	static void Place(Player p, Vector3 at) { p.transform.position = at; p.rigidbody.velocity = Vector3.zero; Host.Frame(); }
	static string Parts() { return string.Join(",", HUD_EngineRoom.Instance.shipParts.Select(x => x.health.ToString("0"))); }
	static string Torps() { return string.Join(";", UnityEngine.Object.FindObjectsOfType<Torpedo>().Select(t => t.torpedoHolder + t.transform.position)); }
	static string Expl() { return string.Join(";", Host.SceneObjects.Where(o => o != null && o.name.StartsWith("Underwater")).Select(o => o.transform.position)); }

	[Fact]
	public void ExploreFlare()
	{
		Player p = Start("USA_6");
		GameObject sub = GameObject.Find("EnemyGuard");
		Place(p, new Vector3(100f, -40f, 0f));
		Harness.Click("Btn_Flares");
		Place(p, new Vector3(100f, -55f, 0f));
		for (int i = 0; i < 40; i++) { Host.Run(0.1f); output.WriteLine("expl " + Expl() + " sub " + sub.transform.position + " " + sub.GetComponent<EnemyController>().currentState + " parts " + Parts() + " t " + Torps() + " flares " + string.Join(";", Flare.flaresInWater.Select(f => f.transform.position))); }
		foreach (var e in Host.Exceptions) output.WriteLine(e.ToString());
	}

	[Fact]
	public void ExploreKill()
	{
		Player p = Start("USA_5");
		Place(p, Scenes.SpawnZone);
		GameObject sub = GameObject.Find("EnemySub");
		Place(p, new Vector3(50f, -5f, 0f));
		for (int k = 0; k < 4 && sub; k++)
		{
			Harness.Click("Btn_Fire");
			for (int i = 0; i < 30 && p.playerShooting.GetCurTorpedo(); i++) Host.Run(0.25f);
			Host.Run(0.5f);
			output.WriteLine("k " + k + " hp " + (sub ? sub.GetComponent<EnemyStats>().Health.ToString() : "dead") + " kills " + ObjectivesManager.Instance.enemiesKilled + " count " + Enemy.enemyCount + " hit " + p.playerShooting.torpedosHitEnemy + "/" + p.playerShooting.torpedosFired + " expl " + Expl() + " parts " + Parts() + " state " + (sub ? sub.GetComponent<EnemyController>().currentState.ToString() : ""));
		}
		foreach (var e in Host.Exceptions) output.WriteLine(e.ToString());
	}

	[Fact]
	public void ExploreMine()
	{
		Player p = Start("USA_4");
		Place(p, Scenes.StealthPassPos); Host.Frame(); Harness.Click("Msg_StealthPass"); Host.Run(0.1f);
		Place(p, new Vector3(60f, -49f, 0f));
		Host.Run(0.5f);
		output.WriteLine("mines " + string.Join(",", UnityEngine.Object.FindObjectsOfType<MineController>().Select(m => m.name + m.enabled)) + " parts " + Parts() + " expl " + Expl());
		foreach (var e in Host.Exceptions) output.WriteLine(e.ToString());
	}
}
