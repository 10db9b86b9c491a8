/*
 * Exercises the battle model and its views by driving the Host frame loop. Scene builds the menu,
 * its lose and win screens and the world prefab, then hands back a Play button that a click turns
 * into a battle reached through the static GameWorldView.GameWorldStatic. World instead builds a
 * bare WorldObjects with one or two Cyclones and no view behind it, and Enemy and Missile add
 * craft to it through its factories. The static TestSpawns.EnemySpawns feeds the battle's enemies,
 * so a test that replaces it puts the old value back in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using BattleGroupModel;
using UnityEngine;
using Xunit;
using V = BattleGroupModel.Vector2;

public class BattleTests
{
	/// <summary>
	/// The main scene: camera, Menu with its two screens, Bootstrap with the world prefab; returns the Play button.
	/// </summary>
	static GameObject Scene(out Menu menu)
	{
		Host.Reset();
		new GameObject("Main Camera").AddComponent<Camera>();
		menu = Scenes.BuildMenu();
		menu.loseMenu = Scenes.BuildLose();
		menu.winMenu = Scenes.BuildWin();
		Scenes.BuildWorld(Host.CreatePrefab("SmallShip").AddComponent<PlayerCraftView>());
		// The Play button as the scene loads it, its name left empty.
		GameObject play = new GameObject("Play");
		// The button is made inactive so that the component's activation-time code runs only at
		// SetActive(true), after buttonName has been set to empty.
		play.SetActive(false);
		play.AddComponent<UIButtonEvent>().buttonName = "";
		play.SetActive(true);
		Host.Frame();
		return play;
	}

	/// <summary>
	/// A world of its own with one or two Cyclones, no battle view behind it.
	/// </summary>
	static WorldObjects World(int ships)
	{
		Host.Reset();
		// Clearing the static battle view keeps this world from being tied to a battle left over
		// from an earlier test.
		GameWorldView.GameWorldStatic = null;
		PlayerCraftSpawns spawns = new PlayerCraftSpawns();
		spawns.SetSpawn(PlayerCraftPosition.PlayerPosition1, new PlayerCraftSpawn(PlayerCraftType.Cyclone, new iVector2(0, 0)));
		if (ships == 2)
		{
			spawns.SetSpawn(PlayerCraftPosition.PlayerPosition2, new PlayerCraftSpawn(PlayerCraftType.Cyclone, new iVector2(0, 0)));
		}
		PlayerCraftSpawnsList list = new PlayerCraftSpawnsList();
		list.Spawns.Add(spawns);
		// The cache is rebuilt only after the spawns are added, so that it covers them.
		list.UpdateCache();
		LevelLoading data = LevelLoading.Instance;
		WorldObjects world = new WorldObjects();
		world.Init(list, data.EnemyCraftDataList, data.PlayerCraftDataList, data.PlayerWeaponDataList, null, null, new iVector2(0, 0));
		return world;
	}

	static EnemyCraft Enemy(WorldObjects world, EnemyType type, int x, int y, params iVector2[] waypoints)
	{
		EnemySpawn spawn = new EnemySpawn { EnemyType = type, StartPosition = new iVector2(x, y), Target = null };
		foreach (iVector2 waypoint in waypoints)
		{
			spawn.Waypoints.Add(new Waypoint { Position = waypoint });
		}
		return (EnemyCraft)world.EnemyFactory.CreateObject(world, spawn);
	}

	static EnemyMissile Missile(WorldObjects world)
	{
		// The missile starts at (300, 0) and heads left toward (-230, 0). The decoy test relies on
		// (-230, 0) being the Destination the missile returns to once the decoy is gone.
		return (EnemyMissile)world.EnemyMissileFactory.CreateObject(world, new V(300, 0), new V(-230, 0), new V(-1, 0), EnemyMissileLaunchType.Air, 0, 0, false, EnemyMissileDamageType.Normal, null, EnemyMissileType.Missile, false, null);
	}

	static void AssertFollows(Transform view, IGameObject model)
	{
		// Positions are compared to three decimal places, so a view may differ from its model only
		// by float rounding.
		Assert.Equal(model.Position.X, view.position.x, 3);
		Assert.Equal(model.Position.Y, view.position.y, 3);
	}

	[Fact]
	public void PlayStartsABattleWhoseShotsKillEnemiesAndWhoseEnemiesFlyTheirPath()
	{
		Menu menu;
		GameObject play = Scene(out menu);
		List<int> destroyed = new List<int>();
		// Each enemy death is recorded by its EnemyType as an int, which lets the test check which
		// enemy died.
		EventManager.Get().Add("EnemyDestroyed", delegate(object type) { destroyed.Add((int)type); });
		UICamera.Click(play);
		Host.Frame();
		WorldObjects world = GameWorldView.GameWorldStatic.WorldObjects;
		IPlayerCraft ship = world.GetPrimaryShip();
		Assert.Equal(PlayerCraftType.Cyclone, ship.PlayerCraftType);
		AssertFollows(Object.FindObjectOfType<PlayerCraftView>().transform, ship);
		Assert.Equal(2, Object.FindObjectsOfType<EnemyCraftView>().Length);
		foreach (EnemyCraftView view in Object.FindObjectsOfType<EnemyCraftView>())
		{
			AssertFollows(view.transform, view.Model);
		}

		// Fire held for a frame: Weapon1 shoots at the practice target at (200, 300) under the pointer.
		Host.MousePosition = new Vector3(200 + 480, 300 + 320, 0);
		Host.SetButton("Fire", true);
		Host.Frame();
		// Fire is released after a single frame, so exactly one projectile is fired.
		Host.SetButton("Fire", false);
		Assert.Single(world.PlayerProjectiles);
		Assert.Single(Object.FindObjectsOfType<PlayerProjectileView>());
		// Two seconds are enough for the shot to reach the target, kill it and remove both views.
		Host.Run(2f);
		Assert.Equal(new List<int> { (int)EnemyType.PracticeTarget }, destroyed);
		Assert.Single(world.EnemyCrafts);
		Assert.Single(Object.FindObjectsOfType<EnemyCraftView>());
		Assert.Empty(Object.FindObjectsOfType<PlayerProjectileView>());
		Assert.Equal(1, GameWorldView.GameWorldStatic.Scores.PlayerMissileHits);

		// A spawn without a cached path turns toward its waypoint and passes through it.
		EnemySpawn spawn = new EnemySpawn { EnemyType = EnemyType.Fencer, StartPosition = new iVector2(0, 300), InitialForward = new iVector2(1, 0), Target = null };
		spawn.Waypoints.Add(new Waypoint { Position = new iVector2(0, -100) });
		IEnemy fencer = world.SpawnEnemy(spawn);
		// The closest approach over 180 frames is tracked, because the fencer flies through the
		// waypoint and does not stop on it.
		float nearest = float.MaxValue;
		for (int i = 0; i < 180; i++)
		{
			Host.Frame();
			nearest = System.Math.Min(nearest, (fencer.Position - new V(0, -100)).Magnitude());
		}
		Assert.InRange(nearest, 0f, 10f);
		Assert.True(fencer.Position.Y < -100);
		AssertFollows(System.Array.Find(Object.FindObjectsOfType<EnemyCraftView>(), v => v.Model == fencer).transform, fencer);

		// A TestSpawns Fencer flies the path the battle cached for its spawn.
		EnemySpawn cachedSpawn = TestSpawns.EnemySpawns.EnemyEvents.Find(s => s.EnemyType == EnemyType.Fencer);
		// The cached path is replaced with a single entry at (5, 6). After one frame the craft
		// sits there, which shows that the craft reads its position from the cache and not from
		// its start point.
		TestSpawns.EnemySpawns.GetMovementCacheForSpawn(cachedSpawn).EnemyPositionList = new List<EnemyPosition> { new EnemyPosition { Time = 60, Position = new V(5, 6), Forward = new V(0, -1) } };
		IEnemy cached = world.SpawnEnemy(cachedSpawn);
		Host.Frame();
		Assert.Equal(new V(5, 6), cached.Position);
	}

	[Fact]
	public void BattleEndsOnTheLoseScreenWhenEveryShipDiedElseOnTheWinScreen()
	{
		Menu menu;
		GameObject play = Scene(out menu);
		EnemySpawns testSpawns = TestSpawns.EnemySpawns;
		// Two Fencers replace the usual spawns for this test, and the finally block restores the
		// original list.
		TestSpawns.EnemySpawns = new EnemySpawns();
		TestSpawns.EnemySpawns.EnemyEvents.Add(new EnemySpawn { EnemyType = EnemyType.Fencer, StartPosition = new iVector2(0, 300), Target = null });
		TestSpawns.EnemySpawns.EnemyEvents.Add(new EnemySpawn { EnemyType = EnemyType.Fencer, StartPosition = new iVector2(100, 300), Target = null });
		try
		{
			UICamera.Click(play);
			Host.Frame();
			WorldObjects first = GameWorldView.GameWorldStatic.WorldObjects;
			// Two damage kills one Fencer, and three kills the Cyclone. With no ship left the
			// battle ends on the lose screen, counting one enemy destroyed.
			first.EnemyCrafts[0].Damage(2, null);
			first.GetPrimaryShip().Damage(3, null);
			Host.Frame();
			Assert.True(GameWorldView.GameWorldStatic.Stopped);
			Assert.True(menu.loseMenu.gameObject.activeSelf);
			Assert.False(menu.winMenu.gameObject.activeSelf);
			Assert.Equal("MISSION FAILED", menu.loseMenu.levelLostLabel.text);
			Assert.Equal("ENEMY UNITS DESTROYED: 1", menu.loseMenu.unitsDestroyedLabel.text);

			// Play again at level 5: once the old world has gone, only the new battle's views are left.
			menu.loseMenu.gameObject.SetActive(false);
			// The level index is zero-based: index 4 is level 5, which is why LevelsCompleted
			// becomes 5 and CompleteLevel5 is unlocked.
			menu.Data.CurrentLevelIndex = 4;
			UICamera.Click(play);
			Host.Frame();
			WorldObjects second = GameWorldView.GameWorldStatic.WorldObjects;
			Assert.Single(Object.FindObjectsOfType<PlayerCraftView>());
			Assert.Equal(2, Object.FindObjectsOfType<EnemyCraftView>().Length);
			// Each remaining view's model must belong to the second world, so no view from the
			// first battle survives.
			Assert.All(Object.FindObjectsOfType<EnemyCraftView>(), v => Assert.Contains(v.Model, second.EnemyCrafts));
			Host.Run(1f);
			Assert.False(GameWorldView.GameWorldStatic.Stopped);
			List<string> unlocks = ProgressionTests.Unlocks(delegate
			{
				// The list is copied first, because enemies that die may leave EnemyCrafts while
				// the loop walks it.
				foreach (IEnemyCraft enemy in second.EnemyCrafts.ToArray())
				{
					enemy.Damage(2, null);
				}
				Host.Frame();
			});
			Assert.True(GameWorldView.GameWorldStatic.Stopped);
			Assert.True(menu.winMenu.gameObject.activeSelf);
			Assert.False(menu.loseMenu.gameObject.activeSelf);
			Assert.Equal("MISSION COMPLETE", menu.winMenu.levelCompletedLabel.text);
			// Two Fencers at 10 points each give the score of 20.
			Assert.Equal("SCORE 20", menu.winMenu.scoreLabel.text);
			Assert.Equal(100, menu.winMenu.PercentDestroyed);
			Assert.Equal(5, menu.Data.LevelsCompleted);
			Assert.Equal(new List<string> { "CompleteLevel5" }, unlocks);
		}
		finally
		{
			TestSpawns.EnemySpawns = testSpawns;
		}
	}

	[Fact]
	public void WorldMovementBlendsFromTheLastToTheWantedOverFourSeconds()
	{
		WorldObjects world = World(1);
		world.SetWorldMovement(new iVector2(8, 0));
		// The movement blends linearly from (0, 0) to (8, 0) over 4 seconds. After 1 s it is 8 ×
		// 1/4 = 2, after 3 s it is 6, and at 4.5 s it is clamped at 8.
		world.Update(1f, 0, 0);
		Assert.Equal(2, world.WorldMovement.X);
		world.Update(2f, 0, 0);
		Assert.Equal(6, world.WorldMovement.X);
		world.Update(1.5f, 0, 0);
		Assert.Equal(8, world.WorldMovement.X);
		world.SetWorldMovement(new iVector2(0, 4));
		// The blend restarts from (8, 0) toward (0, 4). After 2 of 4 seconds it is halfway: (4,
		// 2).
		world.Update(2f, 0, 0);
		Assert.Equal(4, world.WorldMovement.X);
		Assert.Equal(2, world.WorldMovement.Y);

		// A movement set after none at all is taken as it is.
		LevelLoading data = LevelLoading.Instance;
		world = new WorldObjects();
		// The last argument is null, so there is no earlier movement to blend from.
		world.Init(TestSpawns.PlayerCraftSpawnsList, data.EnemyCraftDataList, data.PlayerCraftDataList, data.PlayerWeaponDataList, null, null, null);
		world.SetWorldMovement(new iVector2(8, 0));
		Assert.Equal(8, world.WorldMovement.X);
	}

	[Fact]
	public void AWaypointInsideTheTurnIsPassedSoTheCachedPathEnds()
	{
		WorldObjects world = World(1);
		EnemySpawns spawns = new EnemySpawns();
		EnemySpawn spawn = new EnemySpawn { EnemyType = EnemyType.Fencer, StartPosition = new iVector2(0, 0), Target = null };
		spawn.Waypoints.Add(new Waypoint { Position = new iVector2(100, 0) });
		spawn.Waypoints.Add(new Waypoint { Position = new iVector2(110, 30) });
		spawns.EnemyEvents.Add(spawn);
		// The cache build runs on another task with a 5-second limit, so a path that circled the
		// waypoint inside the turn forever would fail the test instead of hanging it.
		Assert.True(System.Threading.Tasks.Task.Run(delegate { spawns.UpdateCache(world); }).Wait(5000));

		// Without a cache the craft passes it too.
		EnemyCraft craft = Enemy(world, EnemyType.Fencer, 0, 0, new iVector2(100, 0), new iVector2(110, 30));
		// 60 steps of 1/30 s make two seconds of flight. A null CurrentWaypoint means both
		// waypoints have been passed.
		for (int i = 0; i < 60; i++)
		{
			world.Update(1f / 30f, 0, 0);
		}
		Assert.Null(craft.CurrentWaypoint);
	}

	[Fact]
	public void OutOfBoundsOnlyPastAnEdgeWhileMovingAway()
	{
		WorldObjects world = World(1);
		// A point is out only when it is past an edge and its direction points further out. For
		// example, x = 640 moving right is out, while x = 620 moving right is not.
		Assert.True(world.IsOutOfBounds(new V(640, 0), new V(1, 0), 0));
		Assert.False(world.IsOutOfBounds(new V(640, 0), new V(-1, 0), 0));
		Assert.False(world.IsOutOfBounds(new V(620, 0), new V(1, 0), 0));
		Assert.True(world.IsOutOfBounds(new V(0, -480), new V(0, -1), 0));
		Assert.False(world.IsOutOfBounds(new V(0, -480), new V(0, 1), 0));

		// Enemies past the edge head for their first waypoint: only the one heading further out goes.
		EnemyCraft leaving = Enemy(world, EnemyType.Fencer, 700, 0, new iVector2(800, 0));
		EnemyCraft arriving = Enemy(world, EnemyType.Fencer, 700, 0, new iVector2(0, 0));
		world.Update(0.1f, 0, 0);
		// Both craft start at x = 700, past the edge. Only the one heading for (800, 0) is killed
		// and flagged as out of bounds.
		Assert.True(leaving.IsDead && leaving.WentOutOfBounds);
		Assert.Equal(new IEnemyCraft[] { arriving }, world.EnemyCrafts);

		Assert.True(world.IsOutOfBounds(leaving));
		// The odd spelling IngoreOutOfBounds is the member's real name. Setting it makes even a
		// craft past the edge count as in bounds.
		world.IngoreOutOfBounds = true;
		Assert.False(world.IsOutOfBounds(leaving));
	}

	[Fact]
	public void KillAllSparesThoseLeftWithHitPointsAndEmpCountsEveryEnemyAndMissile()
	{
		WorldObjects world = World(1);
		EnemyCraft target = Enemy(world, EnemyType.PracticeTarget, 0, 200);
		EnemyCraft fencer = Enemy(world, EnemyType.Fencer, 100, 200);
		EnemyMissile missile = Missile(world);
		// With false, the practice target and the missile die, but the Fencer survives with 1 hit
		// point.
		world.KillAllEnemiesAndEnemyMissiles(false);
		Assert.True(target.IsDead);
		Assert.True(missile.IsDead);
		Assert.Equal(new IEnemyCraft[] { fencer }, world.EnemyCrafts);
		Assert.Equal(1, fencer.HitPoints);

		Enemy(world, EnemyType.PracticeTarget, 0, 200);
		Missile(world);
		// The surviving Fencer, the new target and the new missile make a count of 3.
		Assert.Equal(3, world.EMPEnemyMissiles());

		world.KillAllEnemiesAndEnemyMissiles(true);
		Assert.Empty(world.EnemyCrafts);
	}

	[Fact]
	public void DecoyRetargetsMissilesInFlightUntilDeactivated()
	{
		WorldObjects world = World(1);
		EnemyMissile early = Missile(world);
		// Only missiles already in flight are retargeted; the one launched afterwards keeps its
		// own destination.
		world.DecoyActivated(new V(0, 300));
		EnemyMissile late = Missile(world);
		Assert.True(world.IsDecoyActivated);
		Assert.Equal(new V(0, 300), early.Destination);
		Assert.True(early.TargettingDecoy);
		Assert.Equal(new V(-230, 0), late.Destination);
		Assert.False(late.TargettingDecoy);

		world.DecoyDeactivated();
		Assert.False(world.IsDecoyActivated);
		Assert.Equal(new V(-230, 0), early.Destination);
		Assert.False(early.TargettingDecoy);
		// Forty steps of 0.1 s make 4 s. Both missiles reach the ship, taking its 3 hit points
		// down to 1.
		for (int i = 0; i < 40; i++)
		{
			world.Update(0.1f, 0, 0);
		}
		Assert.Empty(world.EnemyMissiles);
		Assert.Equal(1, world.GetPrimaryShip().HitPoints);
	}

	[Fact]
	public void NetworkFireIsNotEchoedToSendFireListeners()
	{
		WorldObjects world = World(1);
		List<int> sent = new List<int>();
		world.AddSendWeaponFireLisetner(delegate(int x, int y, int id) { sent.Add(id); });
		IPlayerWeapon weapon = world.GetPrimaryShip().Weapon1;
		// Fire that arrives from the network makes a projectile but is not passed to send
		// listeners, while local fire at 475 is passed on.
		world.Network_FireWeapon(100, 200, weapon.WeaponID);
		Assert.Single(world.PlayerProjectiles);
		Assert.Empty(sent);
		weapon.FireAtPosition(new V(100, 200));
		Assert.Equal(2, world.PlayerProjectiles.Count);
		Assert.Equal(new List<int> { weapon.WeaponID }, sent);
	}

	[Fact]
	public void MaximumMissilesFollowTheShipCount()
	{
		WorldObjects one = World(1);
		WorldObjects two = World(2);
		foreach (WorldObjects world in new WorldObjects[] { one, two })
		{
			// The cap depends on the ship count: 2 missiles reach it with one ship, while two
			// ships allow 3.
			world.MaximumMissilesOneShip = 2;
			world.MaximumMissilesTwoShip = 3;
			Missile(world);
			Missile(world);
		}
		Assert.True(one.MaximumMissilesReached);
		Assert.False(two.MaximumMissilesReached);
		Missile(two);
		Assert.True(two.MaximumMissilesReached);
		// With the cap at 0, two missiles no longer count as reaching the maximum.
		one.MaximumMissilesOneShip = 0;
		Assert.False(one.MaximumMissilesReached);
	}

	[Fact]
	public void RespawnReplacesEveryShipWithAFreshOne()
	{
		WorldObjects world = World(2);
		IPlayerCraft primary = world.GetPrimaryShip();
		IPlayerCraft secondary = world.GetSecondaryShip();
		// Three damage kills the primary ship. Respawn then also kills the surviving secondary and
		// makes two fresh ships at full health, at fixed positions.
		primary.Damage(3, null);
		Assert.Single(world.PlayerCrafts);
		world.Respawn();
		Assert.Equal(2, world.PlayerCrafts.Count);
		Assert.True(secondary.IsDead);
		Assert.NotSame(primary, world.GetPrimaryShip());
		Assert.Equal(3, world.GetPrimaryShip().HitPoints);
		Assert.Equal(new V(-230, 0), world.GetPrimaryShip().Position);
		Assert.Equal(new V(-230, -100), world.GetSecondaryShip().Position);
	}
}
