/*
 * Runs one battle. StartGame creates the world and its view, attaches score listeners, initialises
 * the world with spawn and data lists, and builds the movement cache. Each Update then releases
 * due spawns, fires at the pointer, advances the model and moves the views. Once no ship is alive,
 * or every spawn is released and no real enemy remains, it stops for good and triggers StopGame.
 * Phase changes come back from the world through NextPhase and drive when spawns fall due.
 */
using System.Collections.Generic;
using BattleGroupModel;
using UnityEngine;

/// <summary>
/// Runs one battle: builds the world from the spawn lists and the loaded data, spawns enemies on
/// time, advances the model and its views each frame, and stops when the battle is decided.
/// </summary>
public class GameWorldView : MonoBehaviour
{
	public const int DEFAULT_WATER_MOVEMENT_SPEED = 10;

	public PlayerCraftView SmallShipPrefab;
	public EnemyCraftView EnemyCraftPrefab;
	public PlayerProjectileView PlayerMissilePrefab;
	public EnemyMissileView EnemyMissilePrefab;

	private WorldObjectsView _worldObjectsView;
	private EnemySpawns _enemySpawns;
	/// <summary>
	/// Spawns not yet handed to the world; it shrinks as they fall due, and the battle can only be
	/// won once it is empty.
	/// </summary>
	private List<EnemySpawn> _pendingSpawns = new List<EnemySpawn>();
	private int _phase;
	private float _phaseStartTime;

	public static GameWorldView GameWorldStatic { get; set; }

	public WorldObjects WorldObjects { get; private set; }

	public Scores Scores { get; private set; }

	public int LevelIndex { get; private set; }

	public bool Stopped { get; private set; }

	public bool IsPaused { get; private set; }

	public bool HyperTimeActivated { get; private set; }

	public void StartGame(MenuData data)
	{
		LevelIndex = data.CurrentLevelIndex;
		Scores = new Scores();
		_enemySpawns = TestSpawns.EnemySpawns;
		// A copy, so removing released spawns leaves the source spawn list intact.
		_pendingSpawns = new List<EnemySpawn>(_enemySpawns.EnemyEvents);
		_phase = 0;
		_phaseStartTime = 0f;

		WorldObjects = new WorldObjects();
		WorldObjects.MaximumMissilesOneShip = _enemySpawns.MaxMissilesOneShip;
		WorldObjects.MaximumMissilesTwoShip = _enemySpawns.MaxMissilesTwoShip;
		_worldObjectsView = new WorldObjectsView(WorldObjects, this);
		// Listeners are attached before Init, so any objects Init adds are already counted.
		AddScoreListeners();

		LevelLoading loading = LevelLoading.Instance;
		WorldObjects.Init(TestSpawns.PlayerCraftSpawnsList, loading.EnemyCraftDataList, loading.PlayerCraftDataList, loading.PlayerWeaponDataList, SpawnEnemy, NextPhase, new iVector2(DEFAULT_WATER_MOVEMENT_SPEED, 0));
		// The cache is built after Init and before any spawn asks for it in SpawnEnemy.
		_enemySpawns.UpdateCache(WorldObjects);

		EventManager.Get().Trigger("StartGame", null);
	}

	private IEnemy SpawnEnemy(EnemySpawn spawn)
	{
		IEnemyCraft enemy = WorldObjects.EnemyFactory.CreateObject(WorldObjects, spawn);
		enemy.SetMovementCache(_enemySpawns.GetMovementCacheForSpawn(spawn));
		return enemy;
	}

	private void NextPhase()
	{
		_phase++;
		// Phase time restarts from the world time at the switch, and spawn times count from there.
		_phaseStartTime = WorldObjects.WorldTime;
	}

	private void AddScoreListeners()
	{
		WorldObjects.EnemyAddedListener.Add(delegate(EnemyCraft enemy)
		{
			Scores.PlaneSpawned(enemy.EnemyData.Score);
		});
		WorldObjects.EnemyRemovedListener.Add(delegate(EnemyCraft enemy)
		{
			// A removal with hit points left is not counted as a kill.
			if (enemy == null || enemy.HitPoints > 0)
			{
				return;
			}
			Scores.EnemyCraftKilled(enemy.EnemyType, enemy.EnemyData.Score);
			EventManager.Get().Trigger("EnemyDestroyed", (int)enemy.EnemyType);
		});
		WorldObjects.EnemyMissileAddedListener.Add(delegate(EnemyMissile missile)
		{
			Scores.MissileSpawned();
		});
		WorldObjects.EnemyMissileRemovedListener.Add(delegate(EnemyMissile missile)
		{
			if (missile == null || missile.HitPoints > 0)
			{
				return;
			}
			Scores.MissileKilled(missile.EnemyMissileLaunchType);
		});
		WorldObjects.PlayerProjectileAddedListener.Add(delegate(PlayerProjectile projectile)
		{
			Scores.PlayerMissileLaunched();
			EventManager.Get().Trigger("MissileFired", null);
		});
		WorldObjects.PlayerProjectileRemovedListener.Add(delegate(PlayerProjectile projectile)
		{
			if (projectile == null)
			{
				return;
			}
			// A projectile counts at most one hit, however many enemies it touched.
			Scores.PlayerMissileExploded(projectile.HitEnemy ? 1 : 0);
			if (projectile.HitEnemy)
			{
				EventManager.Get().Trigger("TargetHit", null);
			}
		});
		WorldObjects.PlayerCraftAddedListener.Add(delegate(PlayerCraft craft)
		{
			craft.AddGameObjectDamagedListener(delegate(IGameObject gameObject, int amount, BattleGroupModel.Vector2? origin)
			{
				Scores.PlayerCraftDamaged(amount);
			});
		});
		WorldObjects.PlayerCraftRemovedListener.Add(delegate(PlayerCraft craft)
		{
			if (craft == null || !craft.IsDead)
			{
				return;
			}
			Scores.PlayerCraftDestroyed(craft.PlayerCraftData.PointsLostIfDestroyed);
		});
	}

	private void Update()
	{
		if (WorldObjects == null || Stopped || IsPaused)
		{
			return;
		}

		// Spawns come before the model update so newly released enemies are simulated in the same
		// frame.
		SpawnDueEnemies();
		FireAtPointer();
		WorldObjects.Update(Time.deltaTime, _phaseStartTime, _phase);
		_worldObjectsView.UpdatePositions();

		if (IsBattleOver())
		{
			// Stopped makes later Updates return early, so StopGame fires only once.
			Stopped = true;
			EventManager.Get().Trigger("StopGame", null);
		}
	}

	private void SpawnDueEnemies()
	{
		// A spawn is due when its phase has passed, or when it is in the current phase and its
		// time is reached. In phase 1, a phase 0 spawn is due at once, while a phase 1 spawn at
		// time 5 waits while PhaseTime is 4.9.
		List<EnemySpawn> due = _pendingSpawns.FindAll(s => s.Phase < _phase || (s.Phase == _phase && s.Time <= WorldObjects.PhaseTime));
		foreach (EnemySpawn spawn in due)
		{
			_pendingSpawns.Remove(spawn);
			WorldObjects.SpawnEnemy(spawn);
		}
	}

	private void FireAtPointer()
	{
		if (!Input.GetButton("Fire"))
		{
			return;
		}
		IPlayerCraft primary = WorldObjects.GetPrimaryShip();
		Vector3? mouse = GameInput.GetMousePositionWorld();
		if (primary == null || primary.IsDead || mouse == null)
		{
			return;
		}
		// Only Weapon1 fires from the pointer; holding the button retries every frame, and CanFire
		// rejects shots without ammo.
		primary.Weapon1.FireAtPosition(new BattleGroupModel.Vector2(mouse.Value.x, mouse.Value.y));
	}

	private bool IsBattleOver()
	{
		bool shipAlive = false;
		foreach (IPlayerCraft craft in WorldObjects.PlayerCrafts)
		{
			if (!craft.IsDead)
			{
				shipAlive = true;
			}
		}
		if (!shipAlive)
		{
			return true;
		}
		// A win needs both no pending spawns and no real enemies left in the world.
		return _pendingSpawns.Count == 0 && WorldObjects.GetNumRealEnemiesRemaining() == 0;
	}
}
