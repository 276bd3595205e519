/*
 * Checks the creature prefabs inside a started game. Game() loads the game scene with the spawner
 * set to spawn nothing, and Spawn places a copy of the chosen prefab. Run then advances time
 * before a creature's state, position or lifetime is asserted. The spawner tests instead pass a
 * setup to Game that changes the spawner before its first step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CreatureTests : World
{
	[Theory]
	[InlineData(0, FishAi.State.Flee)]
	[InlineData(1, FishAi.State.Chase)]
	public void J12_AFishSeeingThePlayerNearFleesIfEatableAndChasesIfHostile(int creature, FishAi.State state)
	{
		var player = Game();
		// Yaw 180 turns the fish back toward the player, who is 20 units behind it along z.
		var fish = Spawn(creature, player.transform.position + new Vector3(0, 0, 20), 180);
		Run(0.1f);
		Assert.Equal(state, fish.GetComponent<FishAi>().state);
	}

	[Fact]
	public void J12_AHostileFishLosingTheFightFlees()
	{
		var player = Game();
		var fish = Spawn(1, player.transform.position + new Vector3(0, 0, 20), 180);
		Run(0.1f);
		// Dropping the hostile fish to 5 hp after it has started chasing must switch it to Flee.
		fish.GetComponent<BasicStat>().currentHp = 5;
		Run(0.2f);
		Assert.Equal(FishAi.State.Flee, fish.GetComponent<FishAi>().state);
	}

	[Theory]
	[InlineData(true, 0.1f, 0.3f)]
	[InlineData(false, 0.5f, 1.5f)]
	public void J12_ARoamingFishSlowsForWhatIsAhead(bool blocked, float min, float max)
	{
		Game();
		var fish = Spawn(0, new Vector3(100, -20, 0));
		// Zero dex and a kinematic body stop the fish from turning or being pushed, so only its
		// speed reacts; at yaw 0 the rock 10 units along z lies straight ahead.
		fish.GetComponent<BasicStat>().dex = 0;
		fish.GetComponent<Rigidbody>().isKinematic = true;
		if (blocked) new GameObject("rock").AddComponent<Collider>().transform.position = new Vector3(100, -20, 10);
		Run(5.1f);
		// The bounds are scaled by 1000: a blocked fish must end between 100 and 300, a free one
		// between 500 and 1500.
		Assert.InRange(fish.GetComponent<FishAi>().speed, 1000 * min, 1000 * max);
	}

	[Fact]
	public void J12_ADeadFishStopsAndItsRemovalFreesAPlaceInTheSpawner()
	{
		Game();
		var spawner = Object.FindObjectOfType<ObjSpawner>();
		var fish = Spawn(0, new Vector3(100, -20, 0));
		Run(0.1f);
		fish.SendMessage("Die");
		Vector3 at = fish.transform.position;
		Run(1);
		Assert.Equal(at, fish.transform.position);
		Assert.True(fish.GetComponent<Collider>().isTrigger);
		// The child Animation's swim clip must be frozen at speed zero.
		Assert.Equal(0, fish.GetComponentInChildren<Animation>()["swim"].speed);
		int count = spawner.totalObjCount;
		Object.Destroy(fish);
		// The step is needed before the spawner's count can drop by one.
		Engine.Step();
		Assert.Equal(count - 1, spawner.totalObjCount);
	}

	[Theory]
	[InlineData(-20, true)]
	[InlineData(-2, false)]
	public void J13_AJellyfishGetsRandomPushesOnlyBelowItsMinimumDepth(float y, bool pushed)
	{
		Game();
		var jelly = Spawn(2, new Vector3(100, y, 0));
		Run(0.04f);
		// After 0.04 seconds, a jellyfish at depth 20 must already have a nonzero turn speed and
		// one at depth 2 none.
		Assert.Equal(pushed, jelly.GetComponent<JellyFishAi>().rotSpeedY != 0);
	}

	[Fact]
	public void J13_ADeadJellyfishFloatsUpAndIsRemovedAfter30Seconds()
	{
		Game();
		var jelly = Spawn(2, new Vector3(100, -50, 0));
		Run(0.5f);
		jelly.SendMessage("Die");
		float y = jelly.transform.position.y;
		Run(5);
		Assert.True(jelly.transform.position.y > y + 1);
		// 5 plus 25.1 seconds after Die is just past 30, by which time the object must be gone; a
		// destroyed Unity object compares equal to null.
		Run(25.1f);
		Assert.True(jelly == null);
	}

	[Fact]
	public void J14_ABoatFloatsAndLevelsItself()
	{
		Game();
		var boat = Spawn(3, new Vector3(100, -5, 0), 45);
		// The pitch of 30 is set after spawning at yaw 45, so the test checks that the boat levels
		// its pitch while keeping its heading.
		boat.transform.rotation = Quaternion.Euler(30, 45, 0);
		Run(2);
		Assert.True(boat.transform.position.y > -5);
		Vector3 angles = boat.transform.eulerAngles;
		Assert.Equal(45, angles.y, 0);
		// eulerAngles wraps into 0 to 360, so a level pitch reads either near 0 or near 360.
		Assert.True(angles.x < 1 || angles.x > 359);
	}

	[Fact]
	public void J15_ASwimmerPaddlesFloatsUpStandsOnLandAndStopsWhenDead()
	{
		Game();
		var swimmer = Spawn(4, new Vector3(100, -10, 0));
		var model = swimmer.GetComponentInChildren<Animator>();
		Run(1);
		Assert.Equal("dogPaddle", model.playing);
		Assert.True(swimmer.transform.position.y > -10);
		// Moving it to y 1 with zero velocity puts it on land for the standing check.
		swimmer.transform.position = new Vector3(100, 1, 0);
		swimmer.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Run(0.3f);
		Assert.Equal("IdleStand", model.playing);
		swimmer.SendMessage("Die");
		Vector3 at = swimmer.transform.position;
		Run(1);
		Assert.Equal(at, swimmer.transform.position);
	}

	[Fact]
	public void J16_TheSpawnerSpawnsEachPrefabUpToItsCountAndTheTotalCap()
	{
		Game(spawner => spawner.maxObjCount = 20);
		Run(10);
		var spawner = Object.FindObjectOfType<ObjSpawner>();
		Assert.Equal(20, spawner.totalObjCount);
		// The per-prefab counts must add up to the total, and none may exceed its own
		// maxSpawnCount.
		Assert.Equal(20, spawner.spawnObjInfos.Sum(info => info.currentSpawnCount));
		Assert.All(spawner.spawnObjInfos, info => Assert.InRange(info.currentSpawnCount, 0, info.maxSpawnCount));
	}

	[Theory]
	[InlineData(0, 60)]
	[InlineData(2, 2)]
	public void J16_SpawnsAreNeverWithin30AndAZeroMaxSpawnCountMeansNoLimit(int maxSpawnCount, int spawned)
	{
		// Captured by the setup lambda, because the spawner can only be reached once Game has
		// loaded the scene.
		ObjSpawner spawner = null;
		// The spawn floor at the player's depth, so that many rolls land near it.
		var player = Game(s =>
		{
			spawner = s;
			// Only one entry is left, reusing prefab 3, so its count is the only one that can
			// grow.
			s.spawnObjInfos = new[] { new SpawnObjInfo { prefab = s.spawnObjInfos[3].prefab, maxSpawnCount = maxSpawnCount } };
			s.maxObjCount = 60;
			s.terrain.height = 2990;
		});
		var seen = new HashSet<BasicStat>();
		// The seen set checks each BasicStat once, on the frame it first appears, so later
		// movement toward the player cannot fail the test.
		for (int frame = 0; frame < 1000; frame++)
		{
			Engine.Step();
			foreach (var stat in Object.FindObjectsOfType<BasicStat>())
				if (stat.gameObject != player && seen.Add(stat))
					Assert.True(Vector3.Distance(player.transform.position, stat.transform.position) > 30);
		}
		// With maxSpawnCount 0 the count climbs to the total cap of 60; with 2 it stops at 2.
		Assert.Equal(spawned, spawner.spawnObjInfos[0].currentSpawnCount);
	}

	[Fact]
	public void J17_AnObjectFartherThanMaxDistanceFromItsTargetIsDestroyed()
	{
		var player = Game();
		var near = Spawn(3, player.transform.position + new Vector3(200, 0, 0));
		var far = Spawn(3, player.transform.position + new Vector3(300, 0, 0));
		// After 0.6 seconds, only the boat 300 units away must have been removed.
		Run(0.6f);
		Assert.True(far == null);
		Assert.True(near != null);
	}
}
