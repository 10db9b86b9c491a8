/*
 * Reacts to EventManager events: Awake registers three listeners, which OnDestroy removes. The
 * Play button passes the player's MenuData to Bootstrap to start a battle. When the battle stops,
 * the world's player crafts decide between the lose and win pages, and a win also updates the
 * completed-level count and the achievements. The remaining public methods serve the menu pages.
 */
using UnityEngine;
using BattleGroupModel;

/// <summary>
/// The main menu: holds the player's data, starts a battle from the Play button and shows the
/// win or lose screen when the battle stops.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Menu : MonoBehaviour
{
	public static Menu Instance { get; private set; }

	public MenuDataDefaults dataDefaults;
	public ConfirmationMenu confirmationMenu;
	public LoseMenu loseMenu;
	public WinMenu winMenu;
	public Collider inputBlocker;
	public float tweenSpeed = 0.5f;
	public AudioClip[] soundEffects;
	public UIMarkerButton[] levelMarkers;

	public MenuData Data { get; private set; }
	public MenuPage CurrentPage { get; set; }

	void Awake()
	{
		// Set on every Awake, so the Menu that woke last is the one Instance returns.
		Instance = this;

		EventManager.Get().Add("OnMenuButtonPressed", OnMenuButtonPressed);
		EventManager.Get().Add("StopGame", OnStopGame);
		EventManager.Get().Add("Yes Enable Everyplay", OnEnableEveryplay);
		// After the EventManager exists, so the achievement counters register their listeners.
		Data = new MenuData();
	}

	void OnDestroy()
	{
		if (EventManager.IsValid)
		{
			EventManager.Get().Remove("OnMenuButtonPressed", OnMenuButtonPressed);
			EventManager.Get().Remove("StopGame", OnStopGame);
			EventManager.Get().Remove("Yes Enable Everyplay", OnEnableEveryplay);
		}
	}

	void OnMenuButtonPressed(object param)
	{
		// The cast throws if a button sends a non-string parameter; any other string is ignored.
		if ((string)param == "Play")
		{
			Bootstrap.BootstrapStatic.StartGame(Data);
		}
	}

	void OnStopGame(object param)
	{
		GameWorldView world = GameWorldView.GameWorldStatic;
		Scores scores = world.Scores;

		// One craft with hit points above zero counts as a win; an empty craft list counts as a
		// loss.
		bool shipAlive = false;
		foreach (IPlayerCraft craft in world.WorldObjects.PlayerCrafts)
		{
			if (craft.HitPoints > 0)
			{
				shipAlive = true;
			}
		}

		if (!shipAlive)
		{
			// Pages show 1-based level numbers, so index 0 is shown as level 1.
			loseMenu.Level = Data.CurrentLevelIndex + 1;
			loseMenu.EnemyUnitsDestroyed = scores.NumPlanes;
			loseMenu.Setup(dataDefaults.reviveButtonTimer);
			ShowPage(loseMenu);
			return;
		}

		// LevelsCompleted only rises. Replaying index 1 with LevelsCompleted 4 leaves it at 4,
		// while finishing index 4 sets it to 5.
		if (Data.CurrentLevelIndex >= Data.LevelsCompleted)
		{
			Data.LevelsCompleted = Data.CurrentLevelIndex + 1;
		}
		Data.Achievements.UpdateMaxLevelReached(Data.CurrentLevelIndex);

		int percent = 0;
		if (scores.MaxPoints > 0)
		{
			// Integer division truncates: 250 of 400 points gives 25000 / 400 = 62. A MaxPoints of
			// 0 skips the division and leaves 0.
			percent = Mathf.Clamp(scores.TotalPoints * 100 / scores.MaxPoints, 0, 100);
		}
		winMenu.Level = Data.CurrentLevelIndex + 1;
		winMenu.Score = scores.TotalPoints;
		winMenu.PercentDestroyed = percent;
		winMenu.Setup();
		ShowPage(winMenu);
	}

	void ShowPage(Component screen)
	{
		// A screen without a MenuPage is not shown, and CurrentPage keeps the previous page.
		MenuPage page = screen.GetComponent<MenuPage>();
		if (page != null)
		{
			CurrentPage = page;
			page.Show();
		}
	}

	void OnEnableEveryplay(object param)
	{
		Data.EveryplayEnabled = true;
	}

	public void AddSoftCurrenct(int amount)
	{
		Data.SoftCurrency += amount;
	}

	/// <summary>
	/// True on levels 1 to 3 (indices 0 to 2) until the level has been completed once.
	/// </summary>
	public bool FirstTimeOnLevel_1_2_or_3()
	{
		// Index 2 with LevelsCompleted 2 gives true; once LevelsCompleted is 3, it gives false.
		return Data.CurrentLevelIndex < 3 && Data.CurrentLevelIndex >= Data.LevelsCompleted;
	}

	public void SetLevelMarker()
	{
		if (levelMarkers == null || Data.CurrentLevelIndex >= levelMarkers.Length)
		{
			return;
		}
		UIToggleCustom toggle = levelMarkers[Data.CurrentLevelIndex].GetComponent<UIToggleCustom>();
		toggle.value = true;
	}

	public void PlaySoundEffect(string clipName)
	{
		if (soundEffects == null)
		{
			return;
		}
		// Only the first clip with a matching name plays; an unknown name plays nothing.
		foreach (AudioClip clip in soundEffects)
		{
			if (clip != null && clip.name == clipName)
			{
				GetComponent<AudioSource>().PlayOneShot(clip);
				return;
			}
		}
	}
}
