/*
 * Tests the battle visuals of a player ship by starting a real battle. Battle builds a camera, a
 * Menu holding the level and water quality, a sprite collection, and a ship prefab whose parts are
 * five layers, two turrets, two wakes, water effects, a rotor and a radar. It then builds the
 * world, swaps in a two-ship spawn list, and presses Play. The non-secondary ship is found and its
 * descendants are indexed by name in parts, which the tests read while they run frames and check
 * positions, headings, alphas and sprites. The static fields are refilled by each Battle call, so
 * tests in this class rely on running one at a time.
 */
using System.Collections.Generic;
using BattleGroupModel;
using UnityEngine;
using Xunit;

public class VisualsTests
{
	static tk2dSpriteCollectionData sprites;
	static readonly Dictionary<string, GameObject> parts = new Dictionary<string, GameObject>();

	static T Part<T>(GameObject parent, string name) where T : Component
	{
		// Every part gets a Renderer, so renderer, material and sorting checks work on any of
		// them.
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.AddComponent<Renderer>();
		return go.AddComponent<T>();
	}

	static tk2dSprite Sprite(GameObject parent, string name)
	{
		tk2dSprite sprite = Part<tk2dSprite>(parent, name);
		sprite.Collection = sprites;
		return sprite;
	}

	static ParticleSystem Effect(string name)
	{
		// Each effect is a prefab with its own ParticleSystem and a child "Spray" system, which
		// the water test reaches through GetChild(0).
		GameObject go = Host.CreatePrefab(name);
		go.AddComponent<Renderer>();
		Part<ParticleSystem>(go, "Spray");
		return go.AddComponent<ParticleSystem>();
	}

	/// <summary>
	/// The main scene and a ship prefab carrying the battle visuals; Play starts a battle of that craft and a second ship.
	/// </summary>
	static PlayerCraftView Battle(PlayerCraftType type, int level = 0, MenuValue waterQuality = MenuValue.High)
	{
		// The Host is reset at the start, so every Battle call starts from an empty scene.
		Host.Reset();
		new GameObject("Main Camera").AddComponent<Camera>();
		Menu menu = new GameObject("Menu").AddComponent<Menu>();
		menu.Data.CurrentLevelIndex = level;
		menu.Data.Settings.WaterQuality = waterQuality;
		sprites = Host.CreatePrefab("Sprites").AddComponent<tk2dSpriteCollectionData>();
		// Sprite ids are positions in this list, so the tests map spriteId back to a name through
		// spriteNames.
		sprites.spriteNames.AddRange(new[] { "Cyclone_Turret_1", "Iowa_Turret_1", "Iowa_Turret_2", "rotor_1", "rotor_2", "rotor_3" });

		GameObject ship = Host.CreatePrefab("SmallShip");
		PlayerCraftView view = ship.AddComponent<PlayerCraftView>();
		view.NightVisionMaterial = new Material();
		view.Sprites = new tk2dSprite[5];
		for (int i = 0; i < 5; i++)
		{
			view.Sprites[i] = Sprite(ship, "Layer" + i);
		}
		for (int i = 0; i < 2; i++)
		{
			PlayerTurret turret = Sprite(ship, "Turret" + i).gameObject.AddComponent<PlayerTurret>();
			turret.TurretIndex = i;
			turret.PlayerCraft = view;
		}
		foreach (bool front in new[] { true, false })
		{
			WakeMovement wake = Part<WakeMovement>(ship, front ? "FrontWake" : "BackWake");
			wake.IsFront = front;
			wake.Speed = 0.1f;
			wake.parent = view;
		}
		WaterEnginesCreator water = Part<WaterEnginesCreator>(ship, "Water");
		water.Ship = view;
		water.WaterParticlePrefab = Effect("WaterParticle");
		water.WaterFrontWakeMediumLPrefab = Effect("FrontL");
		water.WaterFrontWakeMediumRPrefab = Effect("FrontR");
		Rotorblade rotor = Sprite(ship, "Rotor").gameObject.AddComponent<Rotorblade>();
		rotor.Sprites = new List<string> { "rotor_1", "rotor_2", "rotor_3" };
		rotor.ChangeTimeSeconds = 0.1f;
		Part<Animation>(ship, "Radar").gameObject.AddComponent<Radar>().AnimationSpeed = 0.5f;

		Scenes.BuildWorld(view);
		Host.Frame();

		// The shared spawn list is replaced only while Play is handled and is restored in finally,
		// even if Play throws. UpdateCache runs after the spawns are added so the new entry is
		// picked up.
		PlayerCraftSpawnsList saved = TestSpawns.PlayerCraftSpawnsList;
		PlayerCraftSpawns spawns = new PlayerCraftSpawns();
		spawns.SetSpawn(PlayerCraftPosition.PlayerPosition1, new PlayerCraftSpawn(type, new iVector2(100, 320)));
		spawns.SetSpawn(PlayerCraftPosition.PlayerPosition2, new PlayerCraftSpawn(PlayerCraftType.Cyclone, new iVector2(100, 200)));
		TestSpawns.PlayerCraftSpawnsList = new PlayerCraftSpawnsList();
		TestSpawns.PlayerCraftSpawnsList.Spawns.Add(spawns);
		TestSpawns.PlayerCraftSpawnsList.UpdateCache();
		try
		{
			EventManager.Get().Trigger("OnMenuButtonPressed", "Play");
		}
		finally
		{
			TestSpawns.PlayerCraftSpawnsList = saved;
		}
		// The second spawn, a Cyclone, is the secondary ship, so the search picks the craft under
		// test.
		PlayerCraftView battleShip = System.Array.Find(Object.FindObjectsOfType<PlayerCraftView>(), v => !v.Model.IsSecondaryShip);
		parts.Clear();
		Collect(battleShip.transform);
		return battleShip;
	}

	static void Collect(Transform t)
	{
		// Walks the tree depth first, parent before children. A repeated name keeps the object
		// visited last.
		parts[t.gameObject.name] = t.gameObject;
		foreach (Transform child in t)
		{
			Collect(child);
		}
	}

	static T Get<T>(string name) where T : Component
	{
		return parts[name].GetComponent<T>();
	}

	static PlayerCraftData Data(PlayerCraftType type)
	{
		return LevelLoading.Instance.GetPlayerCraftData(type);
	}

	static float Heading(Transform t)
	{
		// Gives the angle of the transform's up vector from +x, in degrees and counterclockwise.
		// For example, up (0,1) gives 90 and (-1,0) gives 180.
		return (float)(System.Math.Atan2(t.up.y, t.up.x) * 180.0 / System.Math.PI);
	}

	static void Aim(Transform at, float dx, float dy)
	{
		// Treats world units as pixels from the screen point 480,320, so dx and dy are the aim
		// offset from the target. Fire is held down.
		Host.MousePosition = new Vector3(480f + at.position.x + dx, 320f + at.position.y + dy, 0f);
		Host.SetButton("Fire", true);
	}

	/// <summary>
	/// The turret takes the Cyclone sprite, is parented to layer 2 and sits at the craft's
	/// Weapon1XOffset. Aiming at (+100, -100) means heading -45. After one frame it has turned from
	/// 90 to 60, and within 0.5 s it reaches -45. The radar plays at the speed set on it.
	/// </summary>
	[Fact]
	public void TurretTakesItsSpriteSitsAtItsWeaponAndAimsWhileFireIsHeld()
	{
		PlayerCraftView ship = Battle(PlayerCraftType.Cyclone);
		Host.Frame();
		tk2dSprite turret = Get<tk2dSprite>("Turret0");
		Assert.Equal(sprites.GetSpriteIdByName("Cyclone_Turret_1"), turret.spriteId);
		Assert.True(turret.renderer.enabled);
		Assert.Same(ship.Sprites[2].transform, turret.transform.parent);
		Assert.Equal(ship.transform.position.x + Data(PlayerCraftType.Cyclone).Weapon1XOffset, turret.transform.position.x, 3);
		Aim(turret.transform, 100f, -100f);
		Host.Frame();
		Assert.Equal(60f, Heading(turret.transform), 1);
		Host.Run(0.5f);
		Assert.Equal(-45f, Heading(turret.transform), 1);
		Assert.Equal(0.5f, Get<Animation>("Radar")["Radar"].speed);
	}

	[Fact]
	public void TurretRulesFollowTheCraftAndTheWeapon()
	{
		// For these three craft, both turrets are deactivated.
		foreach (PlayerCraftType type in new[] { PlayerCraftType.Invincible, PlayerCraftType.Arsenal, PlayerCraftType.Type209 })
		{
			Battle(type);
			Host.Frame();
			Assert.False(parts["Turret0"].activeSelf);
			Assert.False(parts["Turret1"].activeSelf);
		}

		// At level index 2, the Cyclone's second turret is hidden and the first uses the ship's
		// NightVisionMaterial. With Weapon1.HasCursor off, the first turret stays at heading 90
		// while the second turns.
		PlayerCraftView ship = Battle(PlayerCraftType.Cyclone, 2);
		Host.Frame();
		Transform second = parts["Turret1"].transform;
		Assert.False(second.renderer.enabled);
		Assert.Same(ship.NightVisionMaterial, parts["Turret0"].GetComponent<Renderer>().material);
		Assert.Equal(ship.transform.position.x + Data(PlayerCraftType.Cyclone).Weapon2XOffset, second.position.x, 3);
		ship.Model.Weapon1.HasCursor = false;
		Aim(second, 0f, -100f);
		Host.Run(0.5f);
		Assert.Equal(90f, Heading(parts["Turret0"].transform), 1);
		Assert.Equal(0f, Heading(second), 1);

		// On the Iowa, the second turret uses the Iowa_Turret_2 sprite on layer 3 and the first
		// sits on layer 2. Aiming straight left gives a heading of 180.
		ship = Battle(PlayerCraftType.Iowa);
		Host.Frame();
		second = parts["Turret1"].transform;
		Assert.Equal(sprites.GetSpriteIdByName("Iowa_Turret_2"), second.GetComponent<tk2dSprite>().spriteId);
		Assert.Same(ship.Sprites[3].transform, second.parent);
		Assert.Same(ship.Sprites[2].transform, parts["Turret0"].transform.parent);
		Aim(second, -100f, 0f);
		Host.Run(0.5f);
		Assert.Equal(180f, Heading(second), 1);
	}

	static float Alpha(string name)
	{
		return Get<Renderer>(name).material.color.a;
	}

	/// <summary>
	/// The front wake sits at 0.1 × the hull length and the back wake at -0.5 ×. The asserted
	/// alpha, 31/30/5 ≈ 0.2067, is 31 frames of 1/30 s at a rise of 1/5 per second. Each frame
	/// moves the texture offset by 0.1 × 10 × 1.6 / 30 ≈ 0.0533.
	/// </summary>
	[Fact]
	public void WakeSitsAtTheHullEndsFadesInWithSpeedAndScrolls()
	{
		Battle(PlayerCraftType.Cyclone);
		Host.Frame();
		float hull = Data(PlayerCraftType.Cyclone).Bounds.X;
		Assert.Equal(hull * 0.1f, parts["FrontWake"].transform.localPosition.y, 3);
		Assert.Equal(hull * -0.5f, parts["BackWake"].transform.localPosition.y, 3);
		Host.Run(1f);
		Assert.Equal(31f / 30f / 5f, Alpha("BackWake"), 4);
		Assert.True(Get<Renderer>("BackWake").enabled);
		float offset = Get<Renderer>("BackWake").material.mainTextureOffset.x;
		Host.Frame();
		Assert.Equal(offset - 0.1f * 10 * 1.6f / 30f, Get<Renderer>("BackWake").material.mainTextureOffset.x, 4);
	}

	[Fact]
	public void WakeFadesOutWhenDeadSubmergedOrStoppedAndIsOffAtLowestQuality()
	{
		// At quality level 0 both wakes are deactivated after the first frame.
		PlayerCraftView ship = Battle(PlayerCraftType.Cyclone);
		Host.QualityLevel = 0;
		Host.Frame();
		Assert.False(parts["FrontWake"].activeSelf);
		Assert.False(parts["BackWake"].activeSelf);

		ship = Battle(PlayerCraftType.Cyclone);
		Host.Run(2f);
		// After submerging, the front wake is partly faded at 0.2 s, and by 0.7 s its alpha is 0
		// and its renderer is off. Once surfaced with the world movement set to zero, it shows
		// again and then fades back to 0.
		ship.Model.Submerge();
		Host.Run(0.2f);
		Assert.InRange(Alpha("FrontWake"), 0.01f, 0.35f);
		Host.Run(0.5f);
		Assert.Equal(0f, Alpha("FrontWake"));
		Assert.False(Get<Renderer>("FrontWake").enabled);
		ship.Model.Surface();
		GameWorldView.GameWorldStatic.WorldObjects.SetWorldMovement(new iVector2(0, 0));
		Host.Run(2f);
		Assert.True(Alpha("FrontWake") > 0f);
		Host.Run(3f);
		Assert.Equal(0f, Alpha("FrontWake"));

		// The Type209's back wake is kept in place but its renderer stays off.
		Battle(PlayerCraftType.Type209);
		Host.Run(2f);
		Assert.False(Get<Renderer>("BackWake").enabled);
		Assert.Equal(Data(PlayerCraftType.Type209).Bounds.X * -0.5f, parts["BackWake"].transform.localPosition.y, 3);
		// A sunk ship's wake fades out before its view goes.
		ship = Battle(PlayerCraftType.Cyclone);
		// Unity's bool conversion is false for a destroyed object. The asserts below show the wake
		// reaching 0 within 0.6 s while the ship still exists, and the ship gone 0.5 s later.
		Host.Run(2f);
		Assert.Equal(0.25f, Alpha("BackWake"), 3);
		ship.Model.Kill();
		Host.Run(0.6f);
		Assert.Equal(0f, Alpha("BackWake"));
		Assert.True(ship);
		Host.Run(0.5f);
		Assert.False(ship);
	}

	[Fact]
	public void WaterEffectsSitAtTheHullEndsAndFollowTheWorldSpeed()
	{
		// There are three water children: the stern effect at -0.5 × the hull length, and two
		// front effects at 0.1 × the hull length + 70. The spray starts at alpha 0.4. With world
		// movement 25 it rises to between 0.45 and 0.6 within 0.5 s, and the stern effect reaches
		// 1 after 4.5 s.
		Battle(PlayerCraftType.Cyclone);
		Host.Frame();
		Transform water = parts["Water"].transform;
		float hull = Data(PlayerCraftType.Cyclone).Bounds.X;
		Assert.Equal(3, water.childCount);
		Assert.Equal(hull * -0.5f, water.GetChild(0).localPosition.y, 3);
		Assert.Equal(hull * 0.1f + 70f, water.GetChild(1).localPosition.y, 3);
		Assert.Equal(hull * 0.1f + 70f, water.GetChild(2).localPosition.y, 3);
		ParticleSystem spray = water.GetChild(1).GetChild(0).GetComponent<ParticleSystem>();
		Assert.Equal("WaterEffects", spray.renderer.sortingLayerName);
		Assert.Equal(0.4f, spray.startColor.a, 3);
		GameWorldView.GameWorldStatic.WorldObjects.SetWorldMovement(new iVector2(25, 0));
		Host.Run(0.5f);
		Assert.InRange(spray.startColor.a, 0.45f, 0.6f);
		Host.Run(4f);
		Assert.Equal(1f, water.GetChild(0).GetComponent<ParticleSystem>().startColor.a, 3);
	}

	[Fact]
	public void WaterEffectsSkipTheSubmarineSternLowQualityAndFadeWhenDead()
	{
		// The Type209 gets only two water children, and the first starts at alpha 0.
		Battle(PlayerCraftType.Type209);
		Host.Frame();
		Transform water = parts["Water"].transform;
		Assert.Equal(2, water.childCount);
		Assert.Equal(0f, water.GetChild(0).GetComponent<ParticleSystem>().startColor.a);

		// Unity's bool conversion is false for destroyed objects, so the assert below shows that
		// Low water quality removes the Water object.
		Battle(PlayerCraftType.Cyclone, 0, MenuValue.Low);
		Host.Frame();
		Assert.False(parts["Water"]);

		PlayerCraftView ship = Battle(PlayerCraftType.Cyclone);
		Host.Frame();
		// After the kill, the front effect's emission rate drops to 0 by 0.2 s, and the stern
		// effect's alpha reaches 0 by 0.5 s.
		ship.Model.Kill();
		Host.Run(0.2f);
		Assert.Equal(0f, parts["Water"].transform.GetChild(1).GetComponent<ParticleSystem>().emissionRate);
		Assert.InRange(parts["Water"].transform.GetChild(0).GetComponent<ParticleSystem>().startColor.a, 0.1f, 0.3f);
		Host.Run(0.3f);
		Assert.Equal(0f, parts["Water"].transform.GetChild(0).GetComponent<ParticleSystem>().startColor.a);
	}

	[Fact]
	public void RotorBladesCycleOrPickSprites()
	{
		// With a 0.1 s change time, the first frame has already advanced to rotor_2, and the list
		// wraps after rotor_3. In random mode, 20 changes must show at least one repeat and only
		// rotor sprites.
		Battle(PlayerCraftType.Cyclone);
		Host.Frame();
		tk2dSprite rotor = Get<tk2dSprite>("Rotor");
		List<string> shown = new List<string>();
		for (int i = 0; i < 4; i++)
		{
			shown.Add(sprites.spriteNames[rotor.spriteId]);
			Host.Run(0.1f);
		}
		Assert.Equal(new List<string> { "rotor_2", "rotor_3", "rotor_1", "rotor_2" }, shown);
		rotor.GetComponent<Rotorblade>().RandomSprite = true;
		bool repeated = false;
		for (int i = 0; i < 20; i++)
		{
			int last = rotor.spriteId;
			Host.Run(0.1f);
			repeated |= last == rotor.spriteId;
			Assert.StartsWith("rotor_", sprites.spriteNames[rotor.spriteId]);
		}
		Assert.True(repeated);
	}

	[Fact]
	public void WeatherShowsFramesFadesInAndHidesOnStopGameOrAfterItsTime()
	{
		Host.Reset();
		// Get is called before the weather starts so the event manager exists first.
		EventManager.Get();
		sprites = Host.CreatePrefab("Sprites").AddComponent<tk2dSpriteCollectionData>();
		foreach (string kind in new[] { "rain", "snow" })
		{
			for (int i = 1; i <= 4; i++)
			{
				sprites.spriteNames.Add(string.Format("weather_{0}_{1:00}", kind, i));
			}
		}
		GameObject sky = new GameObject("Sky");
		tk2dSprite sprite = Sprite(sky, "Weather");
		WeatherEffect weather = sprite.gameObject.AddComponent<WeatherEffect>();
		Host.Frame();
		// Snow frames advance every 0.06 s from 02 and wrap after 04. StopGame fades the effect to
		// near 0 within 0.1 s and turns the renderer off by 0.2 s.
		weather.ShowWeather(TileSet.Snow, 0f);
		List<string> frames = new List<string>();
		for (int i = 0; i < 5; i++)
		{
			frames.Add(sprites.spriteNames[sprite.spriteId]);
			Host.Run(0.06f);
		}
		Assert.Equal(new List<string> { "weather_snow_02", "weather_snow_03", "weather_snow_04", "weather_snow_01", "weather_snow_02" }, frames);
		Host.Run(1f);
		Assert.InRange(sprite.color.a, 0.1f, 0.15f);
		Assert.True(sprite.renderer.enabled);
		EventManager.Get().Trigger("StopGame", null);
		Host.Run(0.1f);
		Assert.InRange(sprite.color.a, 0.001f, 0.1f);
		Assert.True(sprite.renderer.enabled);
		Host.Run(0.1f);
		Assert.False(sprite.renderer.enabled);

		// The Desert tile set uses rain frames. With a 12 s time, the effect is fully shown at 11
		// s, about half faded at 17 s, and hidden by 22.5 s.
		weather.ShowWeather(TileSet.Desert, 12f);
		Assert.StartsWith("weather_rain_", sprites.spriteNames[sprite.spriteId]);
		Host.Run(11f);
		Assert.Equal(1f, sprite.color.a);
		Host.Run(6f);
		Assert.InRange(sprite.color.a, 0.4f, 0.6f);
		Assert.True(sprite.renderer.enabled);
		Host.Run(5.5f);
		Assert.False(sprite.renderer.enabled);
	}
}
