/*
 * Builds the GameObject trees that the screen tests drive. Child parents a new object under
 * another, and Label, Button and Typewriter each add one component to such a child. The three
 * Build methods for menus assemble the Menu, the lose screen and the win screen, filling every
 * reference those components are given here. BuildWorld wires a world prefab and its view prefabs
 * to a Bootstrap. BuildMenu also sets the static Platform state, so any test that builds a menu
 * starts on Mobile with SingleCurrency off.
 */
using UnityEngine;

/// <summary>
/// The main scene's parts as the tests build them: the Menu with its screens, and the battle world that Play starts.
/// </summary>
static class Scenes
{
	/// <summary>
	/// Parenting by transform puts the child under the parent in the hierarchy. A null parent
	/// throws at parent.transform.
	/// </summary>
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static UILabel Label(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<UILabel>();
	}

	/// <summary>
	/// The button object gets a Collider before T is added. The tests use this for both UIButtonX
	/// and UIButton, and the replay test clicks such an object through UICamera.Click.
	/// </summary>
	public static T Button<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = Child(parent, name);
		go.AddComponent<Collider>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Every typewriter is a child named Text that carries a UILabel next to the TypewriterEffect.
	/// The tests read the typed text back through the effect's Label.
	/// </summary>
	public static TypewriterEffect Typewriter(GameObject parent)
	{
		GameObject go = Child(parent, "Text");
		go.AddComponent<UILabel>();
		return go.AddComponent<TypewriterEffect>();
	}

	public static Menu BuildMenu()
	{
		// The static platform state is set before the Menu object is activated below.
		// ScreenTests.Dispose restores the same two values.
		Platform.Type = PlatformType.Mobile;
		Platform.SingleCurrency = false;
		GameObject go = new GameObject("Menu");
		// The object stays inactive while its fields are filled and is activated only at the end.
		// Unity therefore does not wake its components before these references are set.
		go.SetActive(false);
		Menu menu = go.AddComponent<Menu>();
		menu.dataDefaults = go.AddComponent<MenuDataDefaults>();
		menu.inputBlocker = Child(go, "InputBlocker").AddComponent<Collider>();
		// Clips are told apart by name, because the win tests check whether the last clip the
		// Menu's AudioSource played is Score or Star.
		menu.soundEffects = new AudioClip[] { new AudioClip { name = "Score" }, new AudioClip { name = "Star" } };
		GameObject confirm = Child(go, "Confirmation");
		// The confirmation screen starts hidden. The replay test expects it to become active when
		// the lose screen asks the menu_enable_everyplay question.
		confirm.SetActive(false);
		menu.confirmationMenu = confirm.AddComponent<ConfirmationMenu>();
		menu.confirmationMenu.questionLabel = Label(confirm, "Question");
		go.SetActive(true);
		return menu;
	}

	public static LoseMenu BuildLose()
	{
		GameObject screen = new GameObject("LoseMenu");
		// The lose screen is built inactive, and this method never activates it.
		screen.SetActive(false);
		LoseMenu lose = screen.AddComponent<LoseMenu>();
		lose.ShareGroup = Child(screen, "Share").AddComponent<ShareGroup>();
		lose.levelLostLabel = Label(screen, "LevelLost");
		lose.unitsDestroyedLabel = Label(screen, "UnitsDestroyed");
		// Text fields hold localization keys or format strings as they stand. The custom format
		// {0:0} shows the seconds left with no decimals, which the lose tests read as 2 and then
		// 0.
		lose.unitsDestroyedText = "menu_units_destroyed";
		lose.reviveTimerLabel = Label(screen, "ReviveTimer");
		lose.reviveTimerText = "{0:0}";
		lose.useReviveCountdown = true;
		lose.reviveButton = Button<UIButtonX>(screen, "Revive");
		lose.reviveButtonUntimed = Button<UIButtonX>(screen, "ReviveUntimed");
		lose.reviveWatchVideoButton = Button<UIButtonX>(screen, "ReviveWatchVideo");
		lose.reviveFreeButton = Button<UIButtonX>(screen, "ReviveFree");
		lose.menuButton = Button<UIButtonX>(screen, "MenuButton");
		lose.shareButton = Child(screen, "ShareButton");
		lose.loseText = Typewriter(screen);
		// watchReplayButton is stored as a bare GameObject, so tests can check only its active
		// state. The revive and menu buttons are UIButtonX, so their isEnabled can be checked as
		// well.
		lose.watchReplayButton = Button<UIButton>(screen, "WatchReplay").gameObject;
		return lose;
	}

	public static WinMenu BuildWin()
	{
		GameObject screen = new GameObject("WinMenu");
		screen.SetActive(false);
		WinMenu win = screen.AddComponent<WinMenu>();
		win.ShareGroup = Child(screen, "Share").AddComponent<ShareGroup>();
		win.bonusStreak = Child(screen, "BonusStreak").AddComponent<BonusStreak>();
		win.levelCompletedLabel = Label(screen, "LevelCompleted");
		win.scoreLabel = Label(screen, "Score");
		win.scoreText = "SCORE {0}";
		win.unitsDestroyedLabel = Label(screen, "UnitsDestroyed");
		win.unitsDestroyedText = "menu_percent_destroyed";
		win.unitsDestroyedText2 = "menu_percent_destroyed_bonus";
		win.softCurrencyGainedLabel = Label(screen, "SoftCurrency");
		win.hardCurrencyCounter = Label(screen, "HardCurrency").gameObject.AddComponent<IntCounter>();
		win.winText = Typewriter(screen);
		win.starGrid = Child(screen, "Stars").AddComponent<UIGrid>();
		// There are four stars: three that fill at thresholds and a fourth bonus star. The win
		// tests expect the bonus star shown at 105 percent with bonusStarPercentage 100, and
		// hidden at 45 and 55.
		win.stars = new Star[4];
		for (int i = 0; i < win.stars.Length; i++)
		{
			// Stars are named Star0 to Star3 under the grid. Each one needs its Full sprite and
			// Slider, because the tests read fullSprite.alpha, fullSprite.spriteName and
			// Slider.value.
			GameObject go = Child(win.starGrid.gameObject, "Star" + i);
			win.stars[i] = go.AddComponent<Star>();
			win.stars[i].fullSprite = Child(go, "Full").AddComponent<UISprite>();
			win.stars[i].Slider = Child(go, "Slider").AddComponent<UISlider>();
		}
		win.watchReplayButton = Button<UIButton>(screen, "WatchReplay").gameObject;
		return win;
	}

	/// <summary>
	/// The world prefab with its view prefabs, and the Bootstrap that makes a world of it on Play.
	/// </summary>
	public static GameWorldView BuildWorld(PlayerCraftView ship)
	{
		// Each prefab comes from Host.CreatePrefab and gets its matching view component. The
		// player ship is passed in instead of built here, so the caller sets it up.
		GameWorldView world = Host.CreatePrefab("GameWorld").AddComponent<GameWorldView>();
		world.SmallShipPrefab = ship;
		world.EnemyCraftPrefab = Host.CreatePrefab("EnemyCraft").AddComponent<EnemyCraftView>();
		world.PlayerMissilePrefab = Host.CreatePrefab("PlayerMissile").AddComponent<PlayerProjectileView>();
		world.EnemyMissilePrefab = Host.CreatePrefab("EnemyMissile").AddComponent<EnemyMissileView>();
		// The Bootstrap object stays in the scene holding the prefab. The returned view is that
		// prefab itself, not a world spawned from it.
		new GameObject("Bootstrap").AddComponent<Bootstrap>().GameWorldViewPrefab = world;
		return world;
	}
}
