/*
 * Drives the menu screens through simulated time and checks what they show. Each test calls
 * Host.Reset, builds its screen with the Scenes helpers or by hand, calls the screen's setup
 * method, then advances with Host.Run or Host.Frame. It then asserts on labels, buttons, alpha and
 * positions. Small static helpers read results back: flavour text lines, the leading percent of a
 * label, the last clip the Menu played and the voice events raised. Dispose puts the static
 * Platform settings back because several tests switch to Steam or SingleCurrency.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scenes;

public class ScreenTests : IDisposable
{
	/// <summary>
	/// xUnit disposes the test class after each test. Resetting here keeps a test that switched
	/// Platform from leaking into the next one, and the values match what BuildMenu sets.
	/// </summary>
	public void Dispose()
	{
		Platform.Type = PlatformType.Mobile;
		Platform.SingleCurrency = false;
	}

	static string[] Lines(string file)
	{
		// Trimming the whole text first stops a trailing newline from adding an empty last line.
		// Trimming each line then drops any carriage return Split leaves on CRLF text. A missing
		// resource loads as null and throws at .text.
		string[] lines = ((TextAsset)Resources.Load("FlavourText/" + file)).text.Trim().Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			lines[i] = lines[i].Trim();
		}
		return lines;
	}

	static int Percent(UILabel label)
	{
		// Parses the integer before the first percent sign, so 45% DESTROYED gives 45. A label
		// without % makes IndexOf return -1, and Substring then throws.
		return int.Parse(label.text.Substring(0, label.text.IndexOf('%')));
	}

	static string LastPlayed(Menu menu)
	{
		// Takes the last entry of Played. With nothing played, Count - 1 is -1 and the indexer
		// throws.
		List<AudioClip> played = menu.GetComponent<AudioSource>().Played;
		return played[played.Count - 1].name;
	}

	static List<string> Voices()
	{
		List<string> voices = new List<string>();
		// Both callers subscribe before the win screen is built, so every PlayVOSoloDialog raised
		// later lands in the returned list. The handler casts its argument to string.
		EventManager.Get().Add("PlayVOSoloDialog", delegate(object name) { voices.Add((string)name); });
		return voices;
	}

	[Fact]
	public void LoseMenuOffersAPaidReviveWithACountdownAndTypesALoseLine()
	{
		Host.Reset();
		Menu menu = BuildMenu();
		menu.Data.CurrentLevelIndex = 5;
		menu.Data.LevelsCompleted = 5;
		// This is one more than reviveCost, so the paid revive is affordable. The next test uses
		// reviveCost - 1 to hide the button.
		menu.Data.SoftCurrency = menu.dataDefaults.reviveCost + 1;
		LoseMenu lose = BuildLose();

		// The assertions treat 5 as the countdown length. After 3 the label reads 5 - 3 = 2. After
		// 3 more it stops at 0 rather than going negative, and the revive button is disabled.
		lose.Setup(5f);
		Assert.True(lose.ShareGroup.gameObject.activeSelf);
		Assert.True(lose.reviveButton.isEnabled);
		// At level 5 the share button stays hidden both while the revive is offered and after the
		// countdown ends.
		Assert.False(lose.shareButton.activeSelf);
		Assert.True(lose.menuButton.isEnabled);

		Host.Run(3f);
		Assert.Equal("2", lose.reviveTimerLabel.text);
		// Assert.Contains checks that the typed line is one of the trimmed lines of
		// FlavourText_Lose.
		Assert.Contains(lose.loseText.Label.text, Lines("FlavourText_Lose"));

		Host.Run(3f);
		Assert.Equal("0", lose.reviveTimerLabel.text);
		Assert.False(lose.reviveButton.isEnabled);
		Assert.False(lose.shareButton.activeSelf);
	}

	[Fact]
	public void LoseMenuRevivesFreeOnAFirstEarlyLevelAndNotPastTheRespawnsAllowed()
	{
		Host.Reset();
		Menu menu = BuildMenu();
		LoseMenu lose = BuildLose();

		// Here the level index is 1, 2 levels are completed and one respawn has been used. The
		// test expects neither the free nor the paid revive, even with 1000 soft currency.
		menu.Data.CurrentLevelIndex = 1;
		menu.Data.LevelsCompleted = 2;
		menu.Data.RespawnCount = 1;
		menu.Data.SoftCurrency = 1000;
		lose.Setup(5f);
		Host.Run(3f);
		Assert.False(lose.reviveFreeButton.gameObject.activeSelf);
		Assert.False(lose.reviveButton.gameObject.activeSelf);
		Assert.Contains(lose.loseText.Label.text, Lines("FlavourText_Lose"));

		// Lowering LevelsCompleted to 1, with RespawnCount still 1, shows the free revive button
		// and disables the menu button.
		menu.Data.LevelsCompleted = 1;
		lose.Setup(5f);
		Assert.True(lose.reviveFreeButton.gameObject.activeSelf);
		Assert.False(lose.menuButton.isEnabled);
		Host.Run(3f);

		// Level 3, with no respawns and soft currency one short of reviveCost, shows no paid
		// revive. The share button shows and the menu button is enabled.
		menu.Data.CurrentLevelIndex = 3;
		menu.Data.RespawnCount = 0;
		menu.Data.SoftCurrency = menu.dataDefaults.reviveCost - 1;
		lose.Setup(5f);
		Assert.False(lose.reviveButton.gameObject.activeSelf);
		Assert.True(lose.shareButton.activeSelf);
		Assert.True(lose.menuButton.isEnabled);
		Host.Run(3f);

		// On Steam the lose screen is expected to show neither the share group nor a paid revive.
		// The screen object is deactivated before this Setup call.
		Platform.Type = PlatformType.Steam;
		lose.gameObject.SetActive(false);
		lose.Setup(5f);
		Assert.False(lose.ShareGroup.gameObject.activeSelf);
		Assert.False(lose.reviveButton.gameObject.activeSelf);
	}

	[Fact]
	public void LoseMenuNeverShowsTheSameLineTwiceInARow()
	{
		Host.Reset();
		Menu menu = BuildMenu();
		menu.Data.CurrentLevelIndex = 5;
		menu.Data.LevelsCompleted = 5;
		LoseMenu lose = BuildLose();
		string[] lines = Lines("FlavourText_Lose");
		HashSet<string> seen = new HashSet<string>();
		string last = null;
		// Runs twelve rounds. Each Setup clears the label, and after 2.5 the typed line must be
		// the one at Data.LastLoseTextIndex and differ from the previous round's line.
		for (int i = 0; i < 12; i++)
		{
			lose.Setup(5f);
			Assert.Equal("", lose.loseText.Label.text);
			Host.Run(2.5f);
			string line = lose.loseText.Label.text;
			Assert.Equal(lines[menu.Data.LastLoseTextIndex], line);
			Assert.NotEqual(last, line);
			last = line;
			seen.Add(line);
		}
		// Every line of the resource must have appeared across the rounds. This can hold only if
		// the resource has distinct lines and no more than twelve of them.
		Assert.Equal(lines.Length, seen.Count);
	}

	[Fact]
	public void WinMenuCountsUpThePercentStarsAndCurrency()
	{
		Host.Reset();
		Menu menu = BuildMenu();
		List<string> voices = Voices();
		WinMenu win = BuildWin();
		UILabel hard = win.hardCurrencyCounter.GetComponent<UILabel>();
		win.PercentDestroyed = 45;
		win.SoftCurrenctGained = 20;
		win.HardCurrenctGained = 7;

		// The hard currency counter starts at 0. After 1.5 the percent label is strictly between 0
		// and 45, and the soft currency label is still hidden.
		win.Setup();
		Assert.Equal("0", hard.text);
		Host.Run(1.5f);
		Assert.InRange(Percent(win.unitsDestroyedLabel), 1, 44);
		Assert.False(win.softCurrencyGainedLabel.gameObject.activeSelf);

		// By 6.5 in total the count has finished. With thresholds 30 apart, 45 fills star 0, puts
		// star 1 at (45 - 30) / 30 = 0.5, leaves star 2 at 0 and keeps the bonus star hidden.
		Host.Run(5f);
		Assert.Equal("45% DESTROYED", win.unitsDestroyedLabel.text);
		Assert.True(win.stars[0].Done);
		Assert.Equal(1f, win.stars[0].fullSprite.alpha);
		Assert.Equal(0.5f, win.stars[1].Slider.value, 3);
		Assert.Equal(0f, win.stars[2].Slider.value);
		Assert.False(win.stars[3].gameObject.activeSelf);
		Assert.Equal("20", win.softCurrencyGainedLabel.text);
		Assert.Equal("7", hard.text);
		// The win line must be the one at Data.LastWinTextIndex. Exactly one voice event is
		// raised, with a name starting BG2_VO_solodialog_, and the last menu clip is Score.
		Assert.Equal(Lines("FlavourText_Win")[menu.Data.LastWinTextIndex], win.winText.Label.text);
		Assert.Single(voices);
		Assert.StartsWith("BG2_VO_solodialog_", voices[0]);
		Assert.Equal("Score", LastPlayed(menu));
	}

	[Fact]
	public void WinMenuFillsStarsAtThresholdsAddsTheBonusStarAndFinishesEarly()
	{
		Host.Reset();
		Menu menu = BuildMenu();
		// 95 plus the 10 from bonusStreak.bonusPercentAmount gives 105, which is enough for the
		// fourth star with bonusStarPercentage set to 100.
		menu.dataDefaults.bonusStarPercentage = 100;
		List<string> voices = Voices();
		WinMenu win = BuildWin();
		win.PercentDestroyed = 95;
		win.bonusStreak.bonusPercentAmount = 10;
		win.Setup();
		int[] filledAt = new int[3];
		// Steps 300 frames and records, for each of the first three stars, the percent shown on
		// the frame its slider first reaches 1. Zero marks a star not yet filled, so a star full
		// at 0 percent would never be recorded.
		for (int frame = 0; frame < 300; frame++)
		{
			Host.Frame();
			for (int i = 0; i < 3; i++)
			{
				if (filledAt[i] == 0 && win.stars[i].Slider.value == 1f)
				{
					filledAt[i] = Percent(win.unitsDestroyedLabel);
				}
			}
		}
		// The stars fill at 30, 60 and 90. These thresholds are behind the 0.5 and 25/30 slider
		// values checked elsewhere.
		Assert.Equal(new int[] { 30, 60, 90 }, filledAt);
		// With the bonus, the label shows the total together with the bonus part. The fourth star
		// sits at x = 600 and star 0's sprite name is Star4; in the next round it is Star1.
		Assert.Equal("105% DESTROYED (+10% BONUS)", win.unitsDestroyedLabel.text);
		Assert.True(win.stars[3].gameObject.activeSelf);
		Assert.True(win.stars[3].Done);
		Assert.Equal(600f, win.stars[3].transform.localPosition.x);
		Assert.Equal("Star4", win.stars[0].fullSprite.spriteName);

		// A second Setup on the same screen gives 45 + 10 = 55. That is below bonusStarPercentage,
		// and the bonus star is hidden right after Setup.
		win.PercentDestroyed = 45;
		win.bonusStreak.bonusPercentAmount = 10;
		win.SoftCurrenctGained = 15;
		win.Setup();
		Assert.False(win.stars[3].gameObject.activeSelf);
		Assert.Equal("Star1", win.stars[0].fullSprite.spriteName);
		Host.Run(1.5f);
		Assert.InRange(Percent(win.unitsDestroyedLabel), 1, 54);
		// FinishEarly jumps mid count to the end state: 55 percent and star 0 done. Star 1 sits at
		// (55 - 30) / 30 = 25/30, currency 15 and the win line are set, Star is the last clip, and
		// a second voice event is raised.
		win.FinishEarly();
		Assert.Equal("55% DESTROYED", win.unitsDestroyedLabel.text);
		Assert.True(win.stars[0].Done);
		Assert.False(win.stars[1].Done);
		Assert.Equal(25f / 30f, win.stars[1].Slider.value, 3);
		Assert.Equal("15", win.softCurrencyGainedLabel.text);
		Assert.Equal(Lines("FlavourText_Win")[menu.Data.LastWinTextIndex], win.winText.Label.text);
		Assert.Equal("Star", LastPlayed(menu));
		Assert.Equal(2, voices.Count);
		// Running further changes nothing, so the count that FinishEarly cut short does not
		// resume.
		Host.Run(5f);
		Assert.Equal("55% DESTROYED", win.unitsDestroyedLabel.text);
		Assert.Equal("15", win.softCurrencyGainedLabel.text);
	}

	[Fact]
	public void MessageBarFadesInHoldsAndFadesOut()
	{
		Host.Reset();
		GameObject bar = new GameObject("MessageBar");
		bar.AddComponent<UIPanel>();
		GameObject background = new GameObject("Background");
		background.transform.parent = bar.transform;
		background.AddComponent<UISprite>();
		GameObject label = new GameObject("Label");
		label.transform.parent = bar.transform;
		UILabel text = label.AddComponent<UILabel>();
		// MessageBar is added after the panel, background and label already exist, and the panel
		// starts fully transparent.
		MessageBar messageBar = bar.AddComponent<MessageBar>();
		UIPanel panel = bar.GetComponent<UIPanel>();
		Assert.Equal(0f, panel.alpha);

		messageBar.Show("Hello", Color.white);
		Assert.Equal("Hello", text.text);
		// Half a second in, alpha is between 0.3 and 0.7 and the y offset is (1 - alpha) *
		// hideOffset. For example, alpha 0.5 puts the bar at half of hideOffset, so the slide
		// follows the fade.
		Host.Run(0.5f, 0.1f);
		Assert.InRange(panel.alpha, 0.3f, 0.7f);
		Assert.Equal((1f - panel.alpha) * messageBar.hideOffset, bar.transform.localPosition.y, 3);

		// The runs add up: fully in at y 0 by 1.5, still held at 3, then faded out and back at
		// hideOffset by 5.
		Host.Run(1f, 0.1f);
		Assert.Equal(1f, panel.alpha);
		Assert.Equal(0f, bar.transform.localPosition.y, 3);

		Host.Run(1.5f, 0.1f);
		Assert.Equal(1f, panel.alpha);

		Host.Run(2f, 0.1f);
		Assert.Equal(0f, panel.alpha);
		Assert.Equal(messageBar.hideOffset, bar.transform.localPosition.y, 3);

		// While the game is paused the whole message runs on real time.
		Time.timeScale = 0f;
		messageBar.Show("Paused", Color.white);
		// Even with timeScale at 0, 4.5 of stepping is enough for the whole show, hold and fade to
		// finish.
		Host.Run(4.5f, 0.1f);
		Assert.Equal(0f, panel.alpha);
	}

	[Fact]
	public void UpgradeReminderTypesItsTextAfterTheDelay()
	{
		Host.Reset();
		GameObject go = new GameObject("UpgradeReminder");
		go.SetActive(false);
		UpgradeReminderMenu reminder = go.AddComponent<UpgradeReminderMenu>();
		reminder.typewriter = Typewriter(go);
		// The label is set to OLD first so the test can see that Setup clears it. After 0.2 the
		// label is empty because typing has not begun.
		reminder.typewriter.Label.text = "OLD";

		reminder.Setup();
		Host.Run(0.2f);
		Assert.Equal("", reminder.typewriter.Label.text);
		Host.Run(0.5f);
		// By 0.7 the typed text is a proper prefix of reminder.text: at least one character and
		// short of the whole. By 3.7 it is complete.
		Assert.InRange(reminder.typewriter.Label.text.Length, 1, reminder.text.Length - 1);
		Assert.StartsWith(reminder.typewriter.Label.text, reminder.text);
		Host.Run(3f);
		Assert.Equal(reminder.text, reminder.typewriter.Label.text);
	}

	[Fact]
	public void EventBarShowsCostByPlatformHoursLeftAndActiveState()
	{
		Host.Reset();
		Platform.Type = PlatformType.Mobile;
		GameObject go = new GameObject("EventBar");
		MenuEventBar bar = go.AddComponent<MenuEventBar>();
		bar.titleLabel = Label(go, "Title");
		bar.infoLabel = Label(go, "Info");
		bar.activateLabel = Label(go, "Activate");
		bar.activationCostLabel = Label(go, "Cost");
		bar.timeLeftLabel = Label(go, "TimeLeft");
		bar.iconSprite = Child(go, "Icon").AddComponent<UISprite>();
		bar.activateButton = Button<UIButtonX>(go, "Button");
		bar.background = Child(go, "Background").AddComponent<UISprite>();
		DateTime now = new DateTime(2015, 6, 1, 12, 0, 0);
		// The cost shown follows Platform.Type. An EndTime 2.5 hours ahead is expected as 3 HOURS
		// REMAINING and 10 minutes as 1 HOUR REMAINING, so both partial hours are shown rounded
		// up.
		MenuEventData data = new MenuEventData { MobileCost = 250, SteamCost = 400, Available = true, CurrentTime = now, EndTime = now.AddHours(2.5) };

		bar.Set(data);
		// The assertions are made one frame after Set.
		Host.Frame();
		Assert.Equal("250", bar.activationCostLabel.text);
		Assert.Equal("3 HOURS REMAINING", bar.timeLeftLabel.text);
		Assert.True(bar.activateLabel.enabled);
		Assert.False(bar.timeLeftLabel.enabled);
		Assert.True(bar.activateButton.isEnabled);

		// On Steam, with the event active, coming soon and not available, the activate label, cost
		// and button are hidden or disabled. The time left shows and the background sprite is
		// turned off.
		Platform.Type = PlatformType.Steam;
		data.Active = true;
		data.ComingSoon = true;
		data.Available = false;
		data.EndTime = now.AddMinutes(10);
		bar.Set(data);
		Host.Frame();
		Assert.Equal("400", bar.activationCostLabel.text);
		Assert.Equal("1 HOUR REMAINING", bar.timeLeftLabel.text);
		Assert.False(bar.activateLabel.enabled);
		Assert.False(bar.activationCostLabel.gameObject.activeSelf);
		Assert.True(bar.timeLeftLabel.enabled);
		Assert.False(bar.activateButton.gameObject.activeSelf);
		Assert.False(bar.activateButton.isEnabled);
		Assert.False(bar.background.enabled);
	}

	[Fact]
	public void SlotBarPricesByPlatformDisablesAndGlowsByCount()
	{
		Host.Reset();
		Platform.Type = PlatformType.Mobile;
		GameObject go = new GameObject("SlotBar");
		go.SetActive(false);
		MenuSlotBar bar = go.AddComponent<MenuSlotBar>();
		bar.titleLabel = Label(go, "Title");
		bar.infoLabel = Label(go, "Info");
		bar.addAmountLabel = Label(go, "AddAmount");
		bar.hardCostLabel = Label(go, "HardCost");
		bar.softCostLabel = Label(go, "SoftCost");
		bar.aidAmountLabel = Label(go, "AidAmount");
		bar.background = Child(go, "Background").AddComponent<UISprite>();
		bar.addButton = Button<UIButtonX>(go, "Add");
		bar.aidButton = Button<UIButtonX>(go, "Aid");
		bar.alertColor = new Color(1f, 0f, 0f, 1f);
		bar.warningColor = new Color(1f, 0.5f, 0f, 1f);
		go.SetActive(true);
		// On Mobile, hardCost and softCost are shown. With SingleCurrency on, singleCost replaces
		// the soft cost and the hard cost is hidden. Switching to Steam, still single currency,
		// shows steamSoftCost instead.
		MenuDataDefaults.ConsumableData data = new MenuDataDefaults.ConsumableData { hardCost = 5, softCost = 300, steamSoftCost = 120, singleCost = 80, addAmount = 3, aidAmount = 2 };

		bar.SetData(data);
		Assert.Equal("5", bar.hardCostLabel.text);
		Assert.Equal("300", bar.softCostLabel.text);
		Assert.Equal("+3", bar.addAmountLabel.text);
		Platform.SingleCurrency = true;
		bar.SetData(data);
		Assert.Equal("80", bar.softCostLabel.text);
		Assert.False(bar.hardCostLabel.gameObject.activeSelf);
		Platform.Type = PlatformType.Steam;
		bar.SetData(data);
		Assert.Equal("120", bar.softCostLabel.text);
		Assert.False(bar.hardCostLabel.gameObject.activeSelf);

		// Setting Enabled to false hides the add button, disables the aid button and turns off the
		// background. Setting it back restores both buttons.
		bar.Enabled = false;
		Assert.False(bar.addButton.gameObject.activeSelf);
		Assert.False(bar.aidButton.isEnabled);
		Assert.False(bar.background.enabled);
		bar.Enabled = true;
		Assert.True(bar.addButton.gameObject.activeSelf);
		Assert.True(bar.aidButton.isEnabled);

		// A count of 0 shows alertColor after a 0.25 frame and white again after a further 0.5. A
		// count of 1 shows warningColor, and a count of 2 ends on white.
		bar.OnCountChanged(0);
		Host.Frame(0.25f);
		Assert.Equal(bar.alertColor, bar.background.color);
		Host.Frame(0.5f);
		Assert.Equal(Color.white, bar.background.color);
		bar.OnCountChanged(1);
		Host.Frame(0.5f);
		Assert.Equal(bar.warningColor, bar.background.color);
		bar.OnCountChanged(2);
		Host.Frame(1f);
		Assert.Equal(Color.white, bar.background.color);
	}

	[Fact]
	public void BarsSlotsAndMessagesShowLocalizedText()
	{
		Host.Reset();
		GameObject go = new GameObject("Bars");
		// The translation must differ from its key, so the later asserts prove that OptionBar.Info
		// and MessageMenu.SetData look the key up rather than echo it.
		string everyplay = Localization.Get("menu_enable_everyplay");
		Assert.NotEqual("menu_enable_everyplay", everyplay);

		MenuResearchBar research = go.AddComponent<MenuResearchBar>();
		research.infoLabel = Label(go, "ResearchInfo");
		// Research info is shown as given, while the objective reward gets a plus sign, so 250
		// becomes +250.
		research.Info = "+10% ARMOUR";
		Assert.Equal("+10% ARMOUR", research.infoLabel.text);

		ObjectiveSlot slot = go.AddComponent<ObjectiveSlot>();
		slot.textLabel = Label(go, "ObjectiveText");
		slot.rewardLabel = Label(go, "Reward");
		slot.Reward = 250;
		Assert.Equal("+250", slot.rewardLabel.text);

		OptionBar option = go.AddComponent<OptionBar>();
		option.titleLabel = Label(go, "OptionTitle");
		option.infoLabel = Label(go, "OptionInfo");
		option.Info = "menu_enable_everyplay";
		Assert.Equal(everyplay, option.infoLabel.text);

		MessageMenu message = go.AddComponent<MessageMenu>();
		message.titleLabel = Label(go, "MessageTitle");
		message.extraLabel = Label(go, "MessageExtra");
		message.okLabel = Label(go, "MessageOk");
		message.SetData("MISSION FAILED", "menu_enable_everyplay", "OK");
		Assert.Equal(everyplay, message.extraLabel.text);
		Assert.Equal("OK", message.okLabel.text);

		// FormatText upper-cases the text, puts the first colour in front and turns [h] into the
		// second colour. ColorToHex(255, 128, 0, 255) gives FF8000, and [-] is kept.
		Assert.Equal("[FFFFFF]TAP [FF8000]FIRE[-]", MenuUtils.FormatText("tap [h]fire[-]", "FFFFFF", MenuUtils.ColorToHex(new Color32(255, 128, 0, 255))));
	}

	[Fact]
	public void MenuPageFadesAndSlidesInAndOutAndBlocksInputWhileShowing()
	{
		Host.Reset();
		Menu menu = BuildMenu();
		GameObject go = new GameObject("Page");
		go.SetActive(false);
		UIPanel panel = go.AddComponent<UIPanel>();
		panel.alpha = 0f;
		GameObject content = Child(go, "Content");
		GameObject fade = Child(go, "Fade");
		UISprite sprite = fade.AddComponent<UISprite>();
		TweenAlpha tween = fade.AddComponent<TweenAlpha>();
		tween.from = 0f;
		tween.to = 1f;
		tween.duration = 0.25f;
		MenuPage page = go.AddComponent<MenuPage>();
		page.slideRoots = new Transform[] { content.transform };
		// The page becomes the menu's CurrentPage. The inputBlocker from BuildMenu is expected
		// active while the page fades in and inactive once it is fully shown.
		menu.CurrentPage = page;

		page.Show();
		Host.Frame();
		Assert.InRange(panel.alpha, 0.01f, 0.5f);
		// The content root slides on x by (1 - alpha) * hideOffset in step with the panel. The
		// Fade sprite's TweenAlpha, 0 to 1 over 0.25, ends at 1.
		Assert.Equal((1f - panel.alpha) * page.hideOffset, content.transform.localPosition.x, 3);
		Assert.True(menu.inputBlocker.gameObject.activeSelf);
		Host.Run(2f);
		Assert.Equal(1f, panel.alpha);
		Assert.Equal(0f, content.transform.localPosition.x);
		Assert.Equal(1f, sprite.alpha);
		Assert.False(menu.inputBlocker.gameObject.activeSelf);

		// Hide(false) animates out and deactivates the page only at the end. Hide(true) after a
		// full show has it inactive one frame later.
		page.Hide(false);
		Host.Frame();
		Assert.InRange(panel.alpha, 0.5f, 0.99f);
		Assert.True(go.activeSelf);
		Host.Run(2f);
		Assert.False(go.activeSelf);
		Assert.Equal(0f, panel.alpha);
		Assert.Equal(0f, sprite.alpha);
		Assert.Equal(page.hideOffset, content.transform.localPosition.x, 3);

		page.Show();
		Host.Run(2f);
		page.Hide(true);
		Host.Frame();
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void ReplayAsksToEnableEveryplayAndYesTurnsItOn()
	{
		Host.Reset();
		Menu menu = BuildMenu();
		menu.Data.CurrentLevelIndex = 5;
		menu.Data.LevelsCompleted = 5;
		ConfirmationMenu confirm = menu.confirmationMenu;
		UIButtonX yes = Button<UIButtonX>(confirm.gameObject, "Yes");
		// The test wires Yes to OnYes itself, so UICamera.Click on it goes through onClick.
		EventDelegate.Add(yes.onClick, confirm.OnYes);
		LoseMenu lose = BuildLose();
		lose.Setup(5f);

		// While EveryplayEnabled is false, WatchReplay shows the menu_enable_everyplay question
		// and hides the replay button. OnNo closes the question and leaves the setting off.
		lose.WatchReplay();
		Host.Run(0.5f);
		Assert.True(confirm.gameObject.activeSelf);
		Assert.Equal(Localization.Get("menu_enable_everyplay"), confirm.questionLabel.text);
		Assert.False(lose.watchReplayButton.activeSelf);
		confirm.OnNo();
		Assert.False(confirm.gameObject.activeSelf);
		Assert.False(menu.Data.EveryplayEnabled);

		// After PlayRecording, clicking Yes closes the confirmation and sets EveryplayEnabled.
		lose.PlayRecording();
		Host.Frame();
		UICamera.Click(yes.gameObject);
		Assert.False(confirm.gameObject.activeSelf);
		Assert.True(menu.Data.EveryplayEnabled);
		// With replays enabled and a recording running, WatchReplay stops the recording and starts
		// exactly one playback.
		Everyplay.StartRecording();
		lose.WatchReplay();
		Host.Run(0.5f);
		Assert.False(Everyplay.IsRecording());
		Assert.Equal(1, Everyplay.PlaybackCount);
	}
}
