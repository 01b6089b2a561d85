// The enemies of the mission scenes (started from the menu as a player does): subs, ships, mines, kills.
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	// USA_4's fleet only fights once the player has slipped past it: before that, being heard fails the mission.
	static Player PastTheFleet()
	{
		Player p = Harness.StartMission("USA_4");
		Harness.Place(p, Scenes.StealthPassPos);
		Host.Frame();
		Harness.Click("Msg_StealthPass");
		return p;
	}

	static float Health() { return HUD_EngineRoom.Instance.shipParts.Sum(x => x.health); }

	static float Gap(Player p, GameObject go) { return Vector3.Distance(p.transform.position, go.transform.position); }

	static GameObject[] Explosions()
	{
		string name = PrefabsManager.Instance.underwaterExplosion.name + "(Clone)";
		return Host.SceneObjects.Where(o => o != null && o.name == name).ToArray();
	}

	[Fact]
	public void HiddenSubSpawnsPatrolsHearsThePlayerAndFiresAHomingTorpedo()
	{
		Player p = Harness.StartMission("USA_1");
		Host.Run(0.5f);
		Assert.False(Harness.Active("EnemySub"));
		Assert.Equal(0, Enemy.enemyCount);

		Harness.Place(p, Scenes.SpawnZone);
		Host.Frame();
		GameObject sub = GameObject.Find("EnemySub");
		Assert.NotNull(sub);
		Assert.Equal(1, Enemy.enemyCount);
		EnemyController ctrl = sub.GetComponent<EnemyController>();

		// Out of earshot it sails to its first waypoint (6 to the west), then turns back for the other one.
		float start = sub.transform.position.x, west = start;
		for (int i = 0; i < 600; i++) { Host.Frame(); west = Mathf.Min(west, sub.transform.position.x); }
		Assert.True(west < start - 4f, "reached " + west);
		Assert.True(sub.transform.position.x > west + 1f, "turned back at " + west);
		Assert.Equal(EnemyController.EnemyStates.PATROL, ctrl.currentState);

		// Close ahead of it: it hears the player, stops patrolling and fires a torpedo aimed at him, which hits.
		Harness.Place(p, sub.transform.position + Vector3.right * 12f);
		Assert.Equal(EnemyController.EnemyStates.ATTACK, ctrl.currentState);
		Assert.False(sub.GetComponent<FollowWayPoints>().enabled);
		Torpedo torpedo = Object.FindObjectOfType<Torpedo>();
		Assert.Equal(GameTags.Enemy, torpedo.torpedoHolder);
		Assert.True(Vector3.Distance(p.transform.position, torpedo.targetPosition) < 0.1f);
		Host.Run(3f);
		Assert.False(torpedo);
		Assert.True(Health() < 400f);
		Harness.NoErrors();
	}

	[Fact]
	public void HearingGrowsWithThePlayersSpeedAndTheSubPatrolsAgainWhenHeLeaves()
	{
		Player p = Harness.StartMission("USA_1");
		Harness.Place(p, Scenes.SpawnZone);
		GameObject sub = GameObject.Find("EnemySub");
		EnemyController ctrl = sub.GetComponent<EnemyController>();
		SphereCollider ears = (SphereCollider)ctrl.detectTrigger.collider;
		Harness.Place(p, new Vector3(48f, -5f, 0f));
		Host.Run(1f);
		Assert.Equal(EnemyController.EnemyStates.PATROL, ctrl.currentState);
		Assert.Equal(20f, ears.radius, 1);

		// Full ahead: the noise reaches the sub well before the sub's resting ears (20) would reach the player.
		HUD_Items.Instance.setSpeedX.value = 1f;
		for (int i = 0; i < 600 && ctrl.currentState == EnemyController.EnemyStates.PATROL; i++) Host.Frame();
		Assert.Equal(EnemyController.EnemyStates.ATTACK, ctrl.currentState);
		Assert.True(Gap(p, sub) > 23f, "heard at " + Gap(p, sub));
		Assert.Equal(40f, ears.radius);

		// Full astern: once out of the widened sphere the sub forgets him and patrols again.
		HUD_Items.Instance.setSpeedX.value = 0f;
		for (int i = 0; i < 900 && ctrl.currentState == EnemyController.EnemyStates.ATTACK; i++) Host.Frame();
		Assert.Equal(EnemyController.EnemyStates.PATROL, ctrl.currentState);
		Assert.True(Gap(p, sub) > 40f);
		Assert.True(sub.GetComponent<FollowWayPoints>().enabled);
		Harness.NoErrors();
	}

	[Fact]
	public void EnemyTorpedoChasesANearbyFlareInsteadOfThePlayer()
	{
		Player p = Harness.StartMission("USA_6");
		Vector3 aim = new Vector3(100f, -40f, 0f);
		Harness.Place(p, aim);
		Torpedo torpedo = Object.FindObjectOfType<Torpedo>();
		Assert.True(Vector3.Distance(aim, torpedo.targetPosition) < 0.1f);

		// A flare, then a dive out of the torpedo's way: the torpedo turns to the flare and blows up on it.
		Harness.Click("Btn_Flares");
		Flare flare = Flare.flaresInWater.Single();
		Harness.Place(p, aim + Vector3.down * 15f);
		Vector3 last = flare.transform.position;
		for (int i = 0; i < 400 && torpedo; i++) { if (flare) last = flare.transform.position; Host.Frame(); }
		Assert.False(torpedo);
		Assert.False(flare);
		Vector3 blast = Explosions().Single().transform.position;
		Assert.True(Vector3.Distance(blast, last) < 1.5f, "blast " + blast + " flare " + last);
		Assert.True(Vector3.Distance(blast, aim) > 3f);
		Assert.Equal(400f, Health());
		Harness.NoErrors();
	}

	[Fact]
	public void ShipsHearTheNoiseDropSinkingBombsAndFireTorpedoes()
	{
		Player p = PastTheFleet();
		ShipEnemyController destroyer = Harness.Find<ShipEnemyController>("Destroyer"), gunboat = Harness.Find<ShipEnemyController>("Gunboat");

		// Under the destroyer: it hears him (so does the alarm) and drops a bomb that sinks onto him.
		Harness.Place(p, new Vector3(100f, -30f, 0f));
		Host.Frame();
		Assert.True(destroyer.PlayerDetected);
		Assert.False(gunboat.PlayerDetected);
		Assert.True(p.m_PlayerNoise.detected);
		DeepseaBombController bomb = Object.FindObjectOfType<DeepseaBombController>();
		float dropped = bomb.transform.position.y;
		Assert.True(dropped < 0f);
		Host.Run(1f);
		Assert.True(bomb.transform.position.y < dropped - 2f);
		for (int i = 0; i < 600 && bomb; i++) Host.Frame();
		Assert.False(bomb);
		Assert.True(Health() < 400f);

		// Under the gunboat: a torpedo from below its hull, aimed at him.
		Harness.Place(p, new Vector3(170f, -30f, 0f));
		Host.Frame();
		Assert.True(gunboat.PlayerDetected);
		Torpedo torpedo = Object.FindObjectsOfType<Torpedo>().Single();
		Assert.Equal(GameTags.Enemy, torpedo.torpedoHolder);
		Assert.True(torpedo.transform.position.y < -1.5f);

		// Far away: nobody hears him.
		Harness.Place(p, new Vector3(20f, -60f, 0f));
		Host.Frame();
		Assert.False(destroyer.PlayerDetected || gunboat.PlayerDetected || p.m_PlayerNoise.detected);
		Harness.NoErrors();
	}

	[Fact]
	public void MinesArmWhileSeenAndExplodeOnThePlayer()
	{
		Player p = PastTheFleet();
		MineController mine = Harness.Find<MineController>("Mine2");
		Harness.Place(p, new Vector3(-50f, -60f, 0f));
		Host.Frame();
		Assert.False(mine.enabled);
		Harness.Place(p, new Vector3(30f, -60f, 0f));
		Host.Frame();
		Assert.True(mine.enabled);

		Harness.Place(p, mine.transform.position + Vector3.up);
		Host.Frame();
		Assert.False(mine);
		Assert.Single(Explosions());
		Assert.True(Health() < 400f);
		Assert.True(Harness.Active("Mine1") && Harness.Active("Mine3"));
		Harness.NoErrors();
	}

	[Fact]
	public void TorpedoBlastsWearTheSubDownAndTheKillIsCounted()
	{
		Player p = Harness.StartMission("USA_5");
		Harness.Place(p, Scenes.SpawnZone);
		GameObject sub = GameObject.Find("EnemySub");
		EnemyStats stats = sub.GetComponent<EnemyStats>();
		Harness.Place(p, new Vector3(50f, -5f, 0f));
		float power = p.playerStats.FirePower;
		for (int shot = 1; shot <= 3; shot++)
		{
			Harness.Click("Btn_Fire");
			for (int i = 0; i < 600 && p.playerShooting.GetCurTorpedo(); i++) Host.Frame();
			Host.Run(0.5f);
			if (shot < 3) Assert.Equal(100f - shot * power, stats.Health, 3);
		}
		Assert.False(sub);
		Assert.Equal(0, Enemy.enemyCount);
		Assert.Equal(1, ObjectivesManager.Instance.enemiesKilled);
		Assert.Equal(100f, p.playerShooting.hitPercentage);
		Harness.NoErrors();
	}
}
