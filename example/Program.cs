/*
 * Drives one battle through Host. Main builds the scene objects that the game's components read
 * from their public fields, runs one frame, optionally enters an oil-delivery code, clicks Play
 * and then steps 30 frames for each simulated second, for up to 60 seconds. Before every frame,
 * AimAtNearestThreat reads GameWorldView.GameWorldStatic, picks a target with Nearest, and sets
 * the mouse and the Fire button. Each second, Describe prints one status line. Once the world
 * reports Stopped, three more seconds run and the scores and the active result screen are printed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BattleGroupModel;
using UnityEngine;

/// <summary>
/// The Unity player's part: builds the main scene's objects, enters the oil-delivery code given as
/// the argument, presses Play, holds Fire at the nearest threat and prints what the battle world
/// holds once a second until a result screen shows.
/// </summary>
public static class Program
{
	/// <summary>
	/// Frames per simulated second: each frame advances the game by 1/30 s, so 30 frames add up to
	/// one second.
	/// </summary>
	const int FramesPerSecond = 30;

	public static void Main(string[] args)
	{
		// The same camera is handed to the oil-delivery button below.
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();

		GameObject menuObject = new GameObject("Menu");
		Menu menu = menuObject.AddComponent<Menu>();
		// The defaults sit on the menu's own object, and the lose screen's revive timer is set to
		// 5 seconds.
		menu.dataDefaults = menuObject.AddComponent<MenuDataDefaults>();
		menu.dataDefaults.reviveButtonTimer = 5f;
		menu.loseMenu = BuildLoseMenu();
		menu.winMenu = BuildWinMenu();

		// This prefab, carrying a GameServer component, is registered with Host under this name
		// before the first frame runs.
		GameObject gameServerPrefab = Host.CreatePrefab("FacebookHelper");
		gameServerPrefab.AddComponent<GameServer>();
		Host.RegisterPrefab("FacebookHelper", gameServerPrefab);
		// The oil-delivery button is a child of the menu, on its own named layer, with a Collider
		// and the main camera.
		GameObject oilDelivery = Child(menuObject, "OilDeliveryButton");
		oilDelivery.layer = LayerMask.NameToLayer("OilDeliveryButton");
		oilDelivery.AddComponent<Collider>();
		oilDelivery.AddComponent<OilDeliveryButton>().CameraToUse = camera;

		// The world view prefab holds one prefab for each kind of object: player ship, enemy
		// craft, player missile and enemy missile. Bootstrap gets only a reference to it.
		GameObject worldPrefab = Host.CreatePrefab("GameWorld");
		GameWorldView worldView = worldPrefab.AddComponent<GameWorldView>();
		worldView.SmallShipPrefab = Host.CreatePrefab("SmallShip").AddComponent<PlayerCraftView>();
		worldView.EnemyCraftPrefab = Host.CreatePrefab("EnemyCraft").AddComponent<EnemyCraftView>();
		worldView.PlayerMissilePrefab = Host.CreatePrefab("PlayerMissile").AddComponent<PlayerProjectileView>();
		worldView.EnemyMissilePrefab = Host.CreatePrefab("EnemyMissile").AddComponent<EnemyMissileView>();

		Bootstrap bootstrap = new GameObject("Bootstrap").AddComponent<Bootstrap>();
		bootstrap.GameWorldViewPrefab = worldView;

		GameObject play = new GameObject("Play");
		play.AddComponent<UIButtonEvent>();

		// One frame runs before any input, so every component built above has been through a frame
		// before the code is typed and Play is clicked.
		Host.Frame();
		// The code is optional: without an argument, no code is entered.
		if (args.Length > 0)
		{
			EnterOilDeliveryCode(menu, args[0]);
		}
		UICamera.Click(play);

		// At most 60 simulated seconds; within each second, aiming is redone before every one of
		// the 30 frames, and one status line is printed at the end.
		for (int second = 1; second <= 60; second++)
		{
			for (int i = 0; i < FramesPerSecond; i++)
			{
				AimAtNearestThreat();
				Host.Frame(1f / FramesPerSecond);
			}
			GameWorldView world = GameWorldView.GameWorldStatic;
			Console.WriteLine(Describe(world.WorldObjects, world.Scores));
			// Once stopped, Fire is released and 3 more seconds run before the screens are read.
			// The lose screen is checked first, then the win screen, and "no" is printed when
			// neither is active.
			if (world.Stopped)
			{
				Host.SetButton("Fire", false);
				Host.Run(3f);
				Scores scores = world.Scores;
				Console.WriteLine(string.Format("Battle over after {0:0.0} s: {1} screen shown. Points {2} of {3}, enemies destroyed {4}, missiles shot down {5}, launches {6}, hits {7}, damage taken {8}, ships lost {9}",
					world.WorldObjects.WorldTime, menu.loseMenu.gameObject.activeSelf ? "lose" : (menu.winMenu.gameObject.activeSelf ? "win" : "no"),
					scores.TotalPoints, scores.MaxPoints, scores.NumPlanes, scores.NumMissiles, scores.PlayerMissilesLaunched, scores.PlayerMissileHits,
					scores.PlayerCraftDamagedReceived, scores.PlayerCraftKilled));
				// Prints the lose screen's labels when it is active, otherwise the win screen's
				// labels.
				Console.WriteLine(menu.loseMenu.gameObject.activeSelf
					? string.Format("Lose screen: {0} | {1}", menu.loseMenu.levelLostLabel.text, menu.loseMenu.unitsDestroyedLabel.text)
					: string.Format("Win screen: {0} | {1}", menu.winMenu.levelCompletedLabel.text, menu.winMenu.scoreLabel.text));
				return;
			}
		}
		// Reached only when Stopped never became true within the 60 seconds.
		Console.WriteLine("The battle was still running after 60 s.");
	}

	/// <summary>
	/// Six clicks on the hidden button at the screen's centre, the code typed and Submit pressed; the
	/// WWW stand-in finishes in the frame that waits on it, so a second of frames sees the reply handled.
	/// </summary>
	static void EnterOilDeliveryCode(Menu menu, string code)
	{
		// Soft currency is read before and after, so the printed line shows any change the code
		// made.
		int before = menu.Data.SoftCurrency;
		Host.MousePosition = new Vector3(480f, 320f, 0f);
		// Each press is held for one frame; the release is set just before the next press.
		for (int i = 0; i < 6; i++)
		{
			Host.SetMouseButton(0, true);
			Host.Frame();
			Host.SetMouseButton(0, false);
		}
		Host.TypeText(code);
		Host.PressGUIButton("Submit");
		Host.Run(1f);
		Console.WriteLine(string.Format("Soft currency: {0} -> {1}", before, menu.Data.SoftCurrency));
	}

	/// <summary>
	/// Holds Fire at the enemy missile, else enemy, nearest to the primary ship within the world's
	/// bounds; the mouse maps to the world one pixel a unit around the camera at the origin.
	/// </summary>
	static void AimAtNearestThreat()
	{
		GameWorldView world = GameWorldView.GameWorldStatic;
		// While the world or its objects don't exist yet, or there is no primary ship, the method
		// returns without touching Fire, so Fire keeps its last state.
		if (world == null || world.WorldObjects == null)
		{
			return;
		}
		IPlayerCraft ship = world.WorldObjects.GetPrimaryShip();
		if (ship == null)
		{
			return;
		}
		// Enemy missiles come first; enemy craft are only considered when no missile lies inside
		// the bounds. EnemyCrafts is copied into a new list to get ConvertAll.
		IEnemy nearest = Nearest(world.WorldObjects.EnemyMissiles.ConvertAll(m => (IEnemy)m), ship);
		if (nearest == null)
		{
			nearest = Nearest(new List<IEnemyCraft>(world.WorldObjects.EnemyCrafts).ConvertAll(e => (IEnemy)e), ship);
		}
		// Fire is held exactly when a target was found.
		Host.SetButton("Fire", nearest != null);
		if (nearest == null)
		{
			return;
		}
		// Leads the target by the projectile's flight time.
		float flightTime = (nearest.Position - ship.Weapon1.Position).Magnitude() / ship.Weapon1.WeaponSpeed;
		// Example: a target at (100,0) with velocity (-40,0), and Weapon1 at the origin with
		// WeaponSpeed 200, gives a flightTime of 0.5 and an aim of (80,0). The flight time uses
		// the current distance, not the distance to the led point.
		BattleGroupModel.Vector2 aim = nearest.Position + nearest.Velocity * flightTime;
		// With the 480 and 320 offsets, the world point (80,0) becomes the mouse position
		// (560,320).
		Host.MousePosition = new Vector3(aim.X + 480f, aim.Y + 320f, 0f);
	}

	/// <summary>
	/// Returns the threat closest to ship.Position among those with |X| at most 630 and |Y| at most
	/// 470. Returns null for an empty list or when every threat lies outside. On a tie the earlier
	/// threat stays, because the comparison is strict.
	/// </summary>
	static IEnemy Nearest(List<IEnemy> threats, IPlayerCraft ship)
	{
		IEnemy nearest = null;
		foreach (IEnemy threat in threats)
		{
			if (Math.Abs(threat.Position.X) > 630f || Math.Abs(threat.Position.Y) > 470f)
			{
				continue;
			}
			if (nearest == null || (threat.Position - ship.Position).Magnitude() < (nearest.Position - ship.Position).Magnitude())
			{
				nearest = threat;
			}
		}
		return nearest;
	}

	/// <summary>
	/// Builds a single line: time and phase; each player ship's type, hit points and rounded
	/// position; the spawned and live enemy counts, with each enemy's type and position; then the
	/// projectile and missile counts.
	/// </summary>
	static string Describe(WorldObjects world, Scores scores)
	{
		StringBuilder line = new StringBuilder();
		line.Append(string.Format("t={0,5:0.0}s phase {1} | ships:", world.WorldTime, world.Phase));
		foreach (IPlayerCraft ship in world.PlayerCrafts)
		{
			line.Append(string.Format(" {0} {1}/{2} hp at ({3:0},{4:0})", ship.PlayerCraftType, ship.HitPoints, ship.InitialHitPoints, ship.Position.X, ship.Position.Y));
		}
		line.Append(string.Format(" | enemies spawned {0}, now {1}:", scores.NumPlanesSpawned, world.EnemyCrafts.Count));
		foreach (IEnemyCraft enemy in world.EnemyCrafts)
		{
			line.Append(string.Format(" {0}({1:0},{2:0})", enemy.EnemyType, enemy.Position.X, enemy.Position.Y));
		}
		line.Append(string.Format(" | projectiles {0} | missiles {1}", world.PlayerProjectiles.Count, world.EnemyMissiles.Count));
		return line.ToString();
	}

	/// <summary>
	/// Creates a named object under parent's transform. Every builder below goes through this.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static UILabel Label(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<UILabel>();
	}

	/// <summary>
	/// Adds a Collider before the button component T and returns T.
	/// </summary>
	static T Button<T>(GameObject parent, string name) where T : Component
	{
		GameObject button = Child(parent, name);
		button.AddComponent<Collider>();
		return button.AddComponent<T>();
	}

	/// <summary>
	/// The TypewriterEffect shares its object with a UILabel.
	/// </summary>
	static TypewriterEffect Typewriter(GameObject parent, string name)
	{
		GameObject text = Child(parent, name);
		text.AddComponent<UILabel>();
		return text.AddComponent<TypewriterEffect>();
	}

	/// <summary>
	/// The screens start inactive; Setup shows them.
	/// </summary>
	static LoseMenu BuildLoseMenu()
	{
		GameObject screen = new GameObject("LoseMenu");
		screen.SetActive(false);
		LoseMenu lose = screen.AddComponent<LoseMenu>();
		lose.ShareGroup = Child(screen, "Share").AddComponent<ShareGroup>();
		lose.levelLostLabel = Label(screen, "LevelLost");
		lose.unitsDestroyedLabel = Label(screen, "UnitsDestroyed");
		// Unlike the win screen's unitsDestroyedText, this value has no format placeholder.
		lose.unitsDestroyedText = "menu_units_destroyed";
		lose.softCurrencyGainedLabel = Label(screen, "SoftCurrency");
		lose.hardCurrencyGainedLabel = Label(screen, "HardCurrency");
		lose.reviveCostLabel = Label(screen, "ReviveCost");
		lose.reviveUntimedCostLabel = Label(screen, "ReviveUntimedCost");
		lose.reviveTimerLabel = Label(screen, "ReviveTimer");
		// Format for the revive countdown in whole seconds; for example, 4.6 shows as 5.
		lose.reviveTimerText = "{0:0}";
		lose.reviveButton = Button<UIButtonX>(screen, "Revive");
		lose.reviveButtonUntimed = Button<UIButtonX>(screen, "ReviveUntimed");
		lose.reviveWatchVideoButton = Button<UIButtonX>(screen, "ReviveWatchVideo");
		lose.reviveFreeButton = Button<UIButtonX>(screen, "ReviveFree");
		lose.menuButton = Button<UIButtonX>(screen, "MenuButton");
		// shareButton is a bare object, with no Collider or button component.
		lose.shareButton = Child(screen, "ShareButton");
		lose.loseText = Typewriter(screen, "LoseText");
		lose.watchReplayButton = Button<UIButton>(screen, "WatchReplay").gameObject;
		return lose;
	}

	/// <summary>
	/// Builds the win screen inactive, like the lose screen. Its texts take placeholders:
	/// unitsDestroyedText2 with 80 and 10 reads "80% DESTROYED (+10% BONUS)".
	/// </summary>
	static WinMenu BuildWinMenu()
	{
		GameObject screen = new GameObject("WinMenu");
		screen.SetActive(false);
		WinMenu win = screen.AddComponent<WinMenu>();
		win.ShareGroup = Child(screen, "Share").AddComponent<ShareGroup>();
		win.bonusStreak = Child(screen, "BonusStreak").AddComponent<BonusStreak>();
		win.levelCompletedLabel = Label(screen, "LevelCompleted");
		win.unitsDestroyedLabel = Label(screen, "UnitsDestroyed");
		win.unitsDestroyedText = "{0}% DESTROYED";
		win.unitsDestroyedText2 = "{0}% DESTROYED (+{1}% BONUS)";
		win.scoreLabel = Label(screen, "Score");
		win.scoreText = "SCORE {0}";
		win.softCurrencyGainedLabel = Label(screen, "SoftCurrency");
		win.hardCurrencyGainedLabel = Label(screen, "HardCurrency");
		// The counter shares its object with the HardCurrencyCounter label.
		win.hardCurrencyCounter = Label(screen, "HardCurrencyCounter").gameObject.AddComponent<IntCounter>();
		win.winText = Typewriter(screen, "WinText");
		win.starGrid = Child(screen, "Stars").AddComponent<UIGrid>();
		// Four stars, Star1 to Star4, sit under the grid, each with a Full sprite and a Slider
		// child.
		win.stars = new Star[4];
		for (int i = 0; i < win.stars.Length; i++)
		{
			GameObject starObject = Child(win.starGrid.gameObject, "Star" + (i + 1));
			Star star = starObject.AddComponent<Star>();
			star.fullSprite = Child(starObject, "Full").AddComponent<UISprite>();
			star.Slider = Child(starObject, "Slider").AddComponent<UISlider>();
			win.stars[i] = star;
		}
		win.watchReplayButton = Button<UIButton>(screen, "WatchReplay").gameObject;
		return win;
	}
}
