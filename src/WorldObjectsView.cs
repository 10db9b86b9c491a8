/*
 * Keeps a Unity view object for each craft, projectile and missile in the world model. The
 * constructor subscribes to the model's added and removed listeners for four kinds of object. On
 * add, it instantiates the matching prefab from GameWorldView, binds the model, parents the view
 * under the shared pool root, positions it and records the pair. On remove, it drops the pair and
 * kills the view. UpdatePositions is a separate call that re-syncs every tracked view from its
 * model.
 */
using System.Collections.Generic;
using BattleGroupModel;
using UnityEngine;

public class WorldObjectsView
{
	private WorldObjects _worldObjects;
	private GameWorldView _gameWorldView;

	/// <summary>
	/// Keyed by model instance so the remove listeners can find the view. Dictionary.Add throws if
	/// the same model is reported as added twice.
	/// </summary>
	private Dictionary<PlayerCraft, PlayerCraftView> _playerCrafts = new Dictionary<PlayerCraft, PlayerCraftView>();
	private Dictionary<EnemyCraft, EnemyCraftView> _enemyCrafts = new Dictionary<EnemyCraft, EnemyCraftView>();
	private Dictionary<PlayerProjectile, PlayerProjectileView> _playerProjectiles = new Dictionary<PlayerProjectile, PlayerProjectileView>();
	private Dictionary<EnemyMissile, EnemyMissileView> _enemyMissiles = new Dictionary<EnemyMissile, EnemyMissileView>();

	public WorldObjectsView(WorldObjects worldObjects, GameWorldView gameWorldView)
	{
		_worldObjects = worldObjects;
		_gameWorldView = gameWorldView;

		_worldObjects.PlayerCraftAddedListener.Add(p =>
		{
			// The view is positioned from its model straight away rather than left at the prefab's
			// position. The other three add listeners follow the same steps.
			var pcv = (PlayerCraftView) UnityEngine.Object.Instantiate(_gameWorldView.SmallShipPrefab);
			pcv.Model = p;
			pcv.transform.parent = GlobalObjects.ObjectPoolRootInstance;
			pcv.UpdatePositionFromModel(false);
			_playerCrafts.Add(p, pcv);
		});

		_worldObjects.PlayerCraftRemovedListener.Add(p =>
		{
			// Null or untracked models are ignored, so a repeated removal does nothing.
			if (p == null)
			{
				return;
			}
			if (!_playerCrafts.ContainsKey(p))
			{
				return;
			}
			var playerCraftView = _playerCrafts[p];
			_playerCrafts.Remove(p);
			// The entry is dropped before Kill. If the view was already destroyed, Unity's null
			// comparison is true and Kill is skipped.
			if (playerCraftView != null) playerCraftView.Kill();
		});

		_worldObjects.EnemyAddedListener.Add(p =>
		{
			var ecv = (EnemyCraftView)UnityEngine.Object.Instantiate(_gameWorldView.EnemyCraftPrefab);
			ecv.Model = p;
			ecv.transform.parent = GlobalObjects.ObjectPoolRootInstance;
			ecv.UpdatePositionFromModel(false);
			_enemyCrafts.Add(p, ecv);
		});

		_worldObjects.EnemyRemovedListener.Add(p =>
		{
			if (p == null)
			{
				return;
			}
			if (!_enemyCrafts.ContainsKey(p))
			{
				return;
			}
			var enemyView = _enemyCrafts[p];
			_enemyCrafts.Remove(p);
			if (enemyView != null) enemyView.Kill();
		});

		_worldObjects.PlayerProjectileAddedListener.Add(p =>
		{
			var ppv = (PlayerProjectileView)UnityEngine.Object.Instantiate(_gameWorldView.PlayerMissilePrefab);
			ppv.Model = p;
			ppv.transform.parent = GlobalObjects.ObjectPoolRootInstance;
			ppv.UpdatePositionFromModel(false);
			_playerProjectiles.Add(p, ppv);
		});

		_worldObjects.PlayerProjectileRemovedListener.Add(p =>
		{
			if (p == null)
			{
				return;
			}
			if (!_playerProjectiles.ContainsKey(p))
			{
				return;
			}
			var projectileView = _playerProjectiles[p];
			_playerProjectiles.Remove(p);
			if (projectileView != null) projectileView.Kill();
		});

		_worldObjects.EnemyMissileAddedListener.Add(p =>
		{
			var emv = (EnemyMissileView)UnityEngine.Object.Instantiate(_gameWorldView.EnemyMissilePrefab);
			emv.Model = p;
			emv.transform.parent = GlobalObjects.ObjectPoolRootInstance;
			emv.UpdatePositionFromModel(false);
			_enemyMissiles.Add(p, emv);
		});

		_worldObjects.EnemyMissileRemovedListener.Add(p =>
		{
			if (p == null)
			{
				return;
			}
			if (!_enemyMissiles.ContainsKey(p))
			{
				return;
			}
			var missileView = _enemyMissiles[p];
			_enemyMissiles.Remove(p);
			if (missileView != null) missileView.Kill();
		});
	}

	public void UpdatePositions()
	{
		foreach (KeyValuePair<PlayerCraft, PlayerCraftView> keyValuePair in _playerCrafts)
		{
			// Destroyed views are skipped, but their entries stay until the model's removed
			// listener fires.
			if (keyValuePair.Value == null)
			{
				continue;
			}
			// The model is reassigned on every pass before the position is updated.
			keyValuePair.Value.Model = keyValuePair.Key;
			keyValuePair.Value.UpdatePositionFromModel(false);
		}

		foreach (KeyValuePair<EnemyCraft, EnemyCraftView> keyValuePair in _enemyCrafts)
		{
			if (keyValuePair.Value == null)
			{
				continue;
			}
			keyValuePair.Value.Model = keyValuePair.Key;
			keyValuePair.Value.UpdatePositionFromModel(false);
		}

		// Projectiles and missiles below use the same skip-and-sync steps as the craft.
		foreach (KeyValuePair<PlayerProjectile, PlayerProjectileView> keyValuePair in _playerProjectiles)
		{
			if (keyValuePair.Value == null)
			{
				continue;
			}
			keyValuePair.Value.Model = keyValuePair.Key;
			keyValuePair.Value.UpdatePositionFromModel(false);
		}

		foreach (KeyValuePair<EnemyMissile, EnemyMissileView> keyValuePair in _enemyMissiles)
		{
			if (keyValuePair.Value == null)
			{
				continue;
			}
			keyValuePair.Value.Model = keyValuePair.Key;
			keyValuePair.Value.UpdatePositionFromModel(false);
		}
	}
}
