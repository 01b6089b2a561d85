using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ObjectiveTests
{
	readonly ITestOutputHelper output;
	public ObjectiveTests(ITestOutputHelper o) { output = o; }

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
	void Dump(string what)
	{
		var om = ObjectivesManager.Instance;
		output.WriteLine(what + " t=" + Time.time.ToString("0.00") + " ts=" + Time.timeScale + " state=" + Game.currentState + " obj=" + (om ? om.numObjectivesComplete + "/" + om.isMissionComplete + " kills " + om.enemiesKilled : "-") +
			" ach=" + string.Join(",", UM_GameServiceManager.ReportedAchievements.Select(a => a.Key)) + " msgs=" + string.Join(",", new[] { "Msg_StealthPass", "Msg_Spotted", "Msg_Escaped", "Msg_GeneralHit" }.Where(Harness.Active)) +
			" end=" + Harness.Active("Btn_Continue") + " player=" + (Player.Instance ? Player.Instance.transform.position.ToString() : "-"));
	}

	[Fact]
	public void Usa4Win()
	{
		Player p = Start("USA_4");
		Place(p, Scenes.StealthPassPos);
		Host.Frame();
		Dump("pass");
		Harness.Click("Msg_StealthPass");
		Host.Run(0.2f);
		Dump("clicked");
		Place(p, new Vector3(85f, -60f, 0f));
		Harness.Click("Btn_Fire");
		for (int i = 0; i < 12; i++)
		{
			Host.Run(0.5f);
			var big = GameObject.Find("BigMine");
			var d = GameObject.Find("Destroyer");
			Dump("run big=" + (big ? big.transform.position.ToString() : "-") + " destroyer=" + (d ? d.transform.position.ToString() : "-"));
		}
		foreach (var l in new[] { "Label-time-val", "Label-depth-val", "Label-accuracy-val", "Label-killed-val", "Label-fail" }) output.WriteLine(l + ": " + (Harness.Active(l) ? Harness.Find<UILabel>(l).text : "(hidden)"));
		output.WriteLine("medal " + Harness.Find<UISprite>("Sprite-Medal").spriteName + " " + Harness.Find<UISprite>("Sprite-Medal").enabled);
		foreach (var e in Host.Exceptions) output.WriteLine(e.ToString());
	}

	[Fact]
	public void Usa4Fail()
	{
		Player p = Start("USA_4");
		Harness.Click("Btn_Fire");
		Host.Frame();
		Dump("fired");
		Harness.Click("Msg_Spotted");
		Host.Run(0.2f);
		Dump("clicked");
		foreach (var l in new[] { "Label-time-val", "Label-depth-val", "Label-accuracy-val", "Label-killed-val", "Label-fail" }) output.WriteLine(l + ": " + (Harness.Active(l) ? Harness.Find<UILabel>(l).text : "(hidden)"));
		output.WriteLine("medal " + Harness.Find<UISprite>("Sprite-Medal").spriteName + " " + Harness.Find<UISprite>("Sprite-Medal").enabled);
		foreach (var e in Host.Exceptions) output.WriteLine(e.ToString());
	}

	[Fact]
	public void Usa6()
	{
		Player p = Start("USA_6");
		Host.Run(1f);
		output.WriteLine("timer " + GameObject.Find("TimeCounter").transform.GetChild(0).GetComponent<UILabel>().text);
		Place(p, Scenes.EscapeZonePos);
		Host.Frame();
		Dump("zone");
		Harness.Click("Msg_Escaped");
		Host.Run(0.2f);
		Dump("clicked");
		foreach (var l in new[] { "Label-time-val", "Label-depth-val", "Label-accuracy-val", "Label-killed-val", "Label-fail" }) output.WriteLine(l + ": " + (Harness.Active(l) ? Harness.Find<UILabel>(l).text : "(hidden)"));
		foreach (var e in Host.Exceptions) output.WriteLine(e.ToString());
	}

	[Fact]
	public void Usa7()
	{
		Player p = Start("USA_7");
		Place(p, Scenes.GeneralPos + new Vector3(-35f, 0f, 0f));
		int n0 = Host.Log.Count;
		Harness.Click("Btn_Fire");
		foreach (var l in Host.Log.Skip(n0)) output.WriteLine("LOG " + l);
		foreach (var e in Host.Exceptions) output.WriteLine(e.ToString());
		output.WriteLine("toggle " + HUD_Items.Instance.fireToggle.value + " ready " + HUD_Items.Instance.torpedoTab.isTorpedoReady + " pstate " + p.currentState + " parent " + p.transform.parent);
		for (int i = 0; i < 24 && !Harness.Active("Msg_GeneralHit"); i++) { Host.Run(0.25f); foreach (var l in Host.Log.Skip(n0)) output.WriteLine("LOG " + l); n0 = Host.Log.Count; Dump("torps " + string.Join(",", UnityEngine.Object.FindObjectsOfType<Torpedo>().Select(t => t.torpedoHolder + t.transform.position)) + " run hp=" + (GameObject.Find("EnemyGeneral") ? GameObject.Find("EnemyGeneral").GetComponent<EnemyStats>().Health.ToString() : "-")); }
		Harness.Click("Msg_GeneralHit");
		for (int i = 0; i < 4; i++) { Host.Run(0.25f); Dump("after cam=" + Camera.main.transform.position + " general " + Harness.Active("EnemyGeneral")); }
		foreach (var e in Host.Exceptions) output.WriteLine(e.ToString());
	}
}
