/*
 * Spawns wake particle effects around a player craft and fades their start-colour alpha with world
 * scroll speed. Start places one back effect (skipped for Type209) and left and right front
 * effects at offsets taken from WakeMovement's modifier tables. It collects each spawned system
 * and any child particle systems into _wakes. Update derives a target alpha from world speed,
 * forces it to zero for Type209 or for sinking or dead craft, and eases every collected wake's
 * start alpha toward it. Setting Sinking to true also stops emission on every collected wake.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaterEnginesCreator : MonoBehaviour
{
	public ParticleSystem WaterParticlePrefab;
	public ParticleSystem WaterFrontWakeMediumLPrefab;
	public ParticleSystem WaterFrontWakeMediumRPrefab;
	public PlayerCraftView Ship;

	private bool _sinking;
	public bool Sinking
	{
		get { return _sinking; }
		set
		{
			// Emission is cut only on a false-to-true change. Setting false afterwards does not
			// restore emission.
			if(value && !_sinking)
			{
				StartSinking();
			}
			
			_sinking = value;
		}
	}

	private void StartSinking()
	{
		_wakes.ForEach(w => w.emissionRate = 0f);
	}

	private List<ParticleSystem> _wakes = new List<ParticleSystem>();

	private void Start()
	{		
		// Low water quality removes the whole object, so no effects are spawned.
		if(Menu.Instance != null &&Menu.Instance.Data.Settings.WaterQuality==MenuValue.Low)
		{
			Destroy(gameObject);
			return; 
		}

		var type = Ship.CraftType;
		var craftData = LevelLoading.Instance.GetPlayerCraftData(type);
		if(null == craftData)
		{
			return;
		}
		var bounds = craftData.Bounds;

		var localBPos = -bounds.X*WakeMovement.GetWakeBackModifier(type);
		// Example: bounds.X of 100 on an Iowa gives a front position of 100 * 0.3 + 75 = 105 and a
		// back position of -50.
		var localFPos = bounds.X*WakeMovement.GetWakeFrontModifier(type) + WakeMovement.GetWakeFrontAlnenixModifier(type);

		if(type != BattleGroupModel.PlayerCraftType.Type209)
		{
			AddEffect(WaterParticlePrefab, new Vector3(0f, localBPos, z: 0f));
		}
		AddEffect(WaterFrontWakeMediumLPrefab, new Vector3(0f, localFPos, z: 0f));
		AddEffect(WaterFrontWakeMediumRPrefab, new Vector3(0f, localFPos, z: 0f));
	}

	private void AddEffect(ParticleSystem prefab, Vector3 localpos)
	{
		// The effect is parented to this object, so the local positions move with the ship.
		var water = (ParticleSystem) Instantiate(prefab);
		water.transform.parent = transform;
		water.transform.localPosition = localpos;
		water.renderer.sortingLayerName = "WaterEffects";
		_wakes.Add(water);

		foreach(Transform child in water.transform)
		{
			child.renderer.sortingLayerName = "WaterEffects";//Set sorting layer for old particles effects, that doesn't have its own renderer
			var ps = child.GetComponent<ParticleSystem>();
			//Add all childrens of effect 'Wake' to list for regulation of delta-alpha
			if(ps!=null)
				_wakes.Add(ps);
		}
	}

	/// <summary>
	/// Starts at -1 so the first Update never matches the target alpha and always writes.
	/// </summary>
	private float _lastAlpha = -1f;
	private bool _firstCall = true;
	private void Update()
	{
		bool hasWorld = true;
		if(GameWorldView.GameWorldStatic == null || GameWorldView.GameWorldStatic.WorldObjects == null)
		{
			hasWorld = false;
		}
		float fullAlphaSpeed = 25f;
		// Without a world, velocity falls back to 25, which gives alpha 1. A world speed of 12.5
		// gives 0.5, and speeds above 25 give values above 1.
		var velocity = hasWorld ? Mathf.Abs(GameWorldView.GameWorldStatic.WorldObjects.WorldMovement.X) : fullAlphaSpeed;
		float waterAlpha = velocity / fullAlphaSpeed;

		if(Ship.CraftType == BattleGroupModel.PlayerCraftType.Type209
			|| Sinking
			|| (Ship.Model != null && Ship.Model.IsDead))
		{
			waterAlpha = 0f;
		}

		// Skips the loop once the alpha last written equals the target.
		if(waterAlpha == _lastAlpha)
		{
			return;
		}

		foreach(var wake in _wakes)
		{
			if(wake == null) continue;
			var startColor = wake.startColor;
			// The first call snaps to the target; later calls move each wake at 1 per second.
			// _lastAlpha ends up holding the last wake's value, so the early exit happens only
			// once that wake reaches the target.
			_lastAlpha = _firstCall ? waterAlpha : Mathf.MoveTowards(wake.startColor.a, waterAlpha, 1f * Time.deltaTime);//suppress jittering on sudden change
			startColor.a = _lastAlpha;
			wake.startColor = startColor;
		}
		_firstCall = false;
	}


}
