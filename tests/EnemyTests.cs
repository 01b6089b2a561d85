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

	[Theory]
	[InlineData("USA_4")]
	[InlineData("USA_6")]
	[InlineData("USA_7")]
	public void Explore(string icon)
	{
		Player p = Start(icon);
		output.WriteLine(Application.loadedLevelName + " " + Game.currentState);
		Host.Run(2);
		foreach (var g in Host.SceneObjects.Where(g => g != null && g.transform.parent == null)) output.WriteLine(g.name + " " + g.activeSelf + " " + g.transform.position + " " + (g == null) + " " + g.activeInHierarchy + " " + g.transform.childCount);
		foreach (var e in Host.Exceptions) output.WriteLine(e.ToString());
	}
}
