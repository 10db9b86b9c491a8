/*
 * Runs the animated results screen after a won level. Setup resets the stars, labels and replay
 * button, then starts Play, which picks a flavour line that differs from the previous win, waits,
 * shows it with an optional voice line, and chains three count-ups: destroyed percent, bonus
 * percent, then soft currency. Star sliders fill as the count rises, stars play at 30, 60 and 90
 * percent, and reaching the bonus star percentage adds a fourth star. FinishEarly stops the
 * count-ups and jumps to the same end state. Both paths set finished and stop any Everyplay
 * recording.
 */
using UnityEngine;
using System.Collections;

public class WinMenu : MonoBehaviour
{
	/// <summary>
	/// Seconds, measured on RealTime.time, between Play starting and the flavour line appearing.
	/// </summary>
	public float winTextDelay = 1f;
	/// <summary>
	/// Seconds between each step of every count-up, so a 75 percent count takes 75 times this.
	/// </summary>
	public float countUpDelay = 0.02f;
	public float starDelay = 0.5f;
	public ShareGroup ShareGroup;
	
	/// <summary>
	/// Index into winTextOptions; stored in Menu data so the next win picks a different line.
	/// </summary>
	private int winTextIndex;
	private int totalPercentDestroyed;
	/// <summary>
	/// Animated value that climbs from 0 to totalPercentDestroyed during UpdatePercentage.
	/// </summary>
	private int percentDestroyed;
	private int bonusPercentCounter;
	/// <summary>
	/// Keeps the voice line from triggering twice when both Play and FinishEarly show the text.
	/// </summary>
	private bool audioPlayed;
	
	public BonusStreak bonusStreak;
	
	// Regular labels
	/// <summary>
	/// Displays the amount of level completed.
	/// </summary>
	[Tooltip("Use Level to set this")]
	public UILabel levelCompletedLabel;
	public string levelCompletedText;
	/// <summary>
	/// Displays amount of units destroyed.
	/// Has {0} marker for units destroyed, and {1} marker for bonus units destroyed
	/// </summary>
	[Tooltip("Use PercentDestroyed and BonusPercent to set this")]
	public UILabel unitsDestroyedLabel;
	/// <summary>
	/// Both texts are localization keys; the result is formatted with {0} as total percent and {1}
	/// as bonus percent.
	/// </summary>
	public string unitsDestroyedText;
	/// <summary>
	/// Used instead of unitsDestroyedText once the total reaches the bonus star percentage.
	/// </summary>
	public string unitsDestroyedText2;
	/// <summary>
	/// Displays amount of score acheived.
	/// </summary>
	[Tooltip("Use Score to set this")]
	public UILabel scoreLabel;
	public string scoreText;
	/// <summary>
	/// Displays currency gained.
	/// </summary>
	[Tooltip("Use SoftCurrencyGained to set this")]
	public int softCurrencyGained;
	/// <summary>
	/// Displays currency gained.
	/// </summary>
	[Tooltip("Use HardCurrencyGained to set this")]
	public int hardCurrencyGained;
	public UILabel softCurrencyGainedLabel;
	public UILabel hardCurrencyGainedLabel;
	public IntCounter hardCurrencyCounter;
	public TypewriterEffect winText;
	/// <summary>
	/// Uses Stars to display stars.
	/// </summary>
	public Star[] stars;
	public UIGrid starGrid;
	public GameObject watchReplayButton;

	/// <summary>
	/// Lines of the flavour text file, each used as a localization key and as a voice table key.
	/// </summary>
	private string[] winTextOptions;
	/// <summary>
	/// Set when the results are fully shown; stops FinishEarly from running twice.
	/// </summary>
	private bool finished = false;
	
	public int Level { set 
		{ 
			levelCompletedLabel.text = Localization.Get("MISSION COMPLETE");
		} 
	}
	public void OnEnable()
	{
		this.ShareGroup.Setup();
	}
	/// <summary>
	/// Setting resets the animated counter to 0 so the next count-up starts from zero.
	/// </summary>
	public int PercentDestroyed { get { return totalPercentDestroyed; } set { percentDestroyed = 0; totalPercentDestroyed = value; } }
	public int BonusPercent { get; set; }
	public int Score { set 
		{
			scoreLabel.text = string.Format(scoreText, value);
		} 
	}
	public int SoftCurrenctGained { set { softCurrencyGained = value; } }
	public int HardCurrenctGained { set { hardCurrencyGained = value; } }

	void Awake()
	{
		string TextDataSource = "FlavourText/FlavourText_Win";

		TextAsset data = Resources.Load(TextDataSource) as TextAsset;

		if (data != null)
		{
			string dataAsString = data.text.Trim();
			// Splitting on any newline style handles all three line endings; the earlier Trim
			// keeps a trailing newline from adding an empty entry.
			winTextOptions = System.Text.RegularExpressions.Regex.Split(dataAsString, "\r\n|\r|\n");
		}
		else
		{
			Debug.LogError(string.Format("Couldn't load text file: {0}", TextDataSource));
		}
	}

	/// <summary>
	/// Setup.
	/// </summary>
	public void Setup()
	{
		finished = false;
		hardCurrencyCounter.Set(0);
		// The object is activated before StartCoroutine below, since Unity cannot start coroutines
		// on an inactive object.
		gameObject.SetActive(true);
		winText.Stop();
		winText.Label.text = string.Empty;
		
		foreach (Star star in stars)
		{
			star.Reset();
		}
		
		// A previous bonus result swaps these to Star4 and shows the fourth star, so both are
		// undone here.
		stars[0].fullSprite.spriteName = "Star1";
		stars[1].fullSprite.spriteName = "Star1";
		stars[2].fullSprite.spriteName = "Star1";
		stars[3].gameObject.SetActive(false);
		
		starGrid.Reposition();
		
		softCurrencyGainedLabel.gameObject.SetActive(false);

		BonusPercent = bonusStreak.bonusPercentAmount;
		bonusPercentCounter = 0;

		watchReplayButton.SetActive(true);
		watchReplayButton.GetComponent<UIButton>().isEnabled = true;
		audioPlayed = false;

		// Play is started by name, so only a stop by name can end a sequence left over from an
		// earlier Setup.
		StopCoroutine("Play");
		StartCoroutine("Play");
	}

	private string GetWinAudioName (string text)
	{
		// Upper-casing and trimming make the match ignore case and edge spaces; an unknown line
		// returns null.
		switch (text.ToUpper().Trim())
		{
			case "MISSION COMPLETE!":
				return "BG2_VO_solodialog_64";
			case "MISSION COMPLETED!":
				return "BG2_VO_solodialog_03";
			case "MISSION SUCCESS!":
				return "BG2_VO_solodialog_04";
			case "MISSION SUCCESSFUL!":
				return "BG2_VO_solodialog_06";
			case "SUCCESS!":
				return "BG2_VO_solodialog_08";
			case "OUTSTANDING WORK!":
				return "BG2_VO_solodialog_09";
			case "NICE JOB!":
				return "BG2_VO_solodialog_10";
			case "GOOD WORK AS ALWAYS!":
				return "BG2_VO_solodialog_11";
			case "GREAT WORK!":
				return "BG2_VO_solodialog_13";
			case "ANOTHER DAY SAVED!":
				return "BG2_VO_solodialog_14";
			case "YOU ARE A HERO!":
				return "BG2_VO_solodialog_15";
			case "NO PROBLEM.":
				return "BG2_VO_solodialog_16";
			case "EASY AS PIE!":
				return "BG2_VO_solodialog_17";
			case "THANK YOU TAXPAYERS!":
				return "BG2_VO_solodialog_18";
			case "KEEP IT UP GUNNER!":
				return "BG2_VO_solodialog_19";
			case "GREAT WORK GUNNER!":
				return "BG2_VO_solodialog_20";
			case "NICE JOB GUNNER!":
				return "BG2_VO_solodialog_21";
		}
		return null;
	}

	/// <summary>
	/// Finish displaying results.
	/// </summary>
	public void FinishEarlyAndStopRecording()
	{
		if(!finished)
		{
			// Once finished, Play has already stopped the recording, so nothing is started.
			StartCoroutine("_FinishEarly");
		}		
	}

	private IEnumerator _FinishEarly()
	{
		FinishEarly();

		yield return new WaitForSeconds(0.25f);
		
		StopRecording();
	}

	/// <summary>
	/// Finish displaying results right away.
	/// </summary>
	public void FinishEarly()
	{
		if(finished)
		{
			return;
		}

		// Each count-up was started by name, so each must be stopped by name.
		StopCoroutine("Play");
		StopCoroutine("UpdatePercentage");
		StopCoroutine("UpdateBonusPercentage");
		StopCoroutine("UpdateCurrency");
		
		// Get current text
		Menu.Instance.Data.LastWinTextIndex = winTextIndex;
		string winTextKey = winTextOptions[winTextIndex];
		winText.Label.text = Localization.Get(winTextKey);
		// The untranslated key, not the localized text, is matched against the voice table.
		string audioName = PlayWinAudio(winTextKey);

		// The flag passed is true only when no voice line was found.
		winText.Play(audioName == null);
		winText.FinishEarly();
		
		// Update units destroyed
		int totalUnitsDestroyedPercent = totalPercentDestroyed + BonusPercent;
		int requiredPercent = Menu.Instance.dataDefaults.bonusStarPercentage;
		// Picks the bonus-star text once the total reaches the configured percentage.
		unitsDestroyedLabel.text = string.Format(totalUnitsDestroyedPercent >= requiredPercent ? Localization.Get(unitsDestroyedText2) : Localization.Get (unitsDestroyedText), totalUnitsDestroyedPercent, BonusPercent);
		
		// Make stars appear
		SetStarPercent(totalUnitsDestroyedPercent);
		
		softCurrencyGainedLabel.text = softCurrencyGained.ToString();
		
		// Update stars
		if (totalPercentDestroyed + BonusPercent >= 30) stars[0].ShowInstantly();
		if (totalPercentDestroyed + BonusPercent >= 60) stars[1].ShowInstantly();
		if (totalPercentDestroyed + BonusPercent >= 90) stars[2].ShowInstantly();
		
		if (totalPercentDestroyed + BonusPercent >= Menu.Instance.dataDefaults.bonusStarPercentage)
		{
			stars[0].fullSprite.spriteName = "Star4";
			stars[1].fullSprite.spriteName = "Star4";
			stars[2].fullSprite.spriteName = "Star4";
			stars[3].gameObject.SetActive(true);
			starGrid.Reposition();
			stars[3].ShowInstantly();
		}
		
		softCurrencyGainedLabel.gameObject.SetActive(true);
		softCurrencyGainedLabel.text = softCurrencyGained.ToString();
		
		Menu.Instance.PlaySoundEffect("Star");
		
		// Set last, so a second call after this point returns at the guard.
		finished = true;
	}
	
	private string PlayWinAudio(string labelText)
	{
		string winAudio = GetWinAudioName(labelText);
		if (winAudio != null)
		{
			if (!audioPlayed)
			{
				EventManager.Get().Trigger("PlayVOSoloDialog", winAudio);
				audioPlayed = true;
			}
		}
		else
		{
			Debug.Log("Could not find audio file (PlayVOSoloDialog): " + labelText);
		}
		
		return winAudio;
	}

	private IEnumerator Play()
	{
		hardCurrencyCounter.Value = hardCurrencyGained;

		// The previous win's index seeds the choice so the loop below must move away from it.
		int lastIndex = Menu.Instance.Data.LastWinTextIndex;
		winTextIndex = lastIndex;
		
		// Pick a random text
		if (winTextOptions.Length > 1)
		{
			while (winTextIndex == lastIndex)
			{
				// The upper bound is exclusive, so every index from 0 to Length minus 1 can come
				// up.
				winTextIndex = Random.Range(0, winTextOptions.Length);
			}
		}
		
		Menu.Instance.Data.LastWinTextIndex = winTextIndex;

		// Delay
		float endTime = RealTime.time + winTextDelay;
		// Polling each frame rather than using WaitForSeconds keeps this wait on RealTime.time.
		while (RealTime.time < endTime)
		{
			yield return null;
		}

		string winTextKey = winTextOptions[winTextIndex];
		winText.Label.text = Localization.Get(winTextKey);
		string audioName = PlayWinAudio(winTextKey);

		winText.Play(audioName == null);

		// Wait for to finish...
		yield return StartCoroutine("UpdatePercentage");

		yield return new WaitForSeconds(0.5f);

		// Wait for to finish...		
		yield return StartCoroutine("UpdateBonusPercentage");

		yield return new WaitForSeconds(0.25f);

		// Wait for to finish...
		yield return StartCoroutine("UpdateCurrency");

		finished = true;
		
		StopRecording();
		
		yield return new WaitForSeconds(0.25f);
	}
	
	private int RevealStars(int percent)
	{
		// Counters rise by one, so each threshold is hit exactly once; at a threshold the star
		// plays instead of the sliders moving.
		switch (percent)
		{
		    case 30:
				stars[0].Play();
				return 0;
		    case 60:
		        stars[1].Play();
		        return 1;
		    case 90:
		        stars[2].Play();
		        return 2;
		    default:
				SetStarPercent(percent);
		        return -1;
		}
	}

	private void SetStarPercent(int percent)
	{
		// Each slider covers a 30 percent band. For 45 percent, n is 0.45, so the sliders read 1,
		// 0.5 and 0; values above 100 clamp to 1.
		float n = Mathf.Clamp01((float)percent/100);
		stars[0].Slider.value = Mathf.Min(n, 0.3f) / 0.3f;
		stars[1].Slider.value = ( Mathf.Clamp(n, 0.3f, 0.6f) - 0.3f ) / 0.3f;
		stars[2].Slider.value = ( Mathf.Clamp(n, 0.6f, 0.9f) - 0.6f ) / 0.3f;
	}

	private IEnumerator UpdatePercentage()
	{
		while (percentDestroyed < totalPercentDestroyed)
		{
			percentDestroyed++;

			unitsDestroyedLabel.text = string.Format(Localization.Get (unitsDestroyedText), percentDestroyed + bonusPercentCounter, bonusPercentCounter);

			RevealStars(percentDestroyed);

			// The sound plays every fourth step, not on every tick.
			if (percentDestroyed % 4 == 0)
			{
				Menu.Instance.PlaySoundEffect("Score");
			}
			
			yield return new WaitForSeconds(countUpDelay);
		}
	}

	private IEnumerator UpdateBonusPercentage()
	{
		bool starsUpgraded = false;

		while (bonusPercentCounter < BonusPercent)
		{
			bonusPercentCounter++;

			// The label adds the bonus to the full base total, while stars use the animated
			// counter; both match once UpdatePercentage has finished.
			int totalPercent = totalPercentDestroyed + bonusPercentCounter;
			int bonusStarPercent = Menu.Instance.dataDefaults.bonusStarPercentage;
			unitsDestroyedLabel.text = string.Format(totalPercent >= bonusStarPercent ? Localization.Get (unitsDestroyedText2) : Localization.Get (unitsDestroyedText), totalPercent, bonusPercentCounter);

			// Update stars
			RevealStars(percentDestroyed + bonusPercentCounter);

			if (!starsUpgraded && percentDestroyed + bonusPercentCounter >= Menu.Instance.dataDefaults.bonusStarPercentage)
			{
				// Started without waiting, so the bonus count keeps running while the fourth star
				// animates; starsUpgraded keeps it to one start.
				StartCoroutine("FourStars");
				starsUpgraded = true;
			}

			if (bonusPercentCounter % 4 == 0)
			{
				Menu.Instance.PlaySoundEffect("Score");
			}

			yield return new WaitForSeconds(countUpDelay);
		}
		
	}
	
	private IEnumerator FourStars()
	{
		stars[3].gameObject.SetActive(true);
		stars[3].Play();
		starGrid.Reposition();
		
		// The other stars switch to Star4 only after the fourth star's animation reports Done.
		while (!stars[3].Done)
		{
			yield return null;
		}
		
		stars[0].fullSprite.spriteName = "Star4";
		stars[1].fullSprite.spriteName = "Star4";
		stars[2].fullSprite.spriteName = "Star4";
	}

	private IEnumerator UpdateCurrency()
	{
		softCurrencyGainedLabel.gameObject.SetActive(true);
		
		// The label shows 0 up to one below the total, then the exact total is written afterwards;
		// with zero gained the loop is skipped and 0 is shown.
		for (int i = 0; i < softCurrencyGained; i++)
		{			
			softCurrencyGainedLabel.text = i.ToString();

			if (i % 4 == 0)
			{
				Menu.Instance.PlaySoundEffect("Score");
			}

			yield return new WaitForSeconds(countUpDelay);
		}

		softCurrencyGainedLabel.text = softCurrencyGained.ToString();
	}
	
		
	public static void StopRecording()
	{
		// Does nothing unless Everyplay is enabled in Menu data and a recording is in progress.
		if(Menu.Instance.Data.EveryplayEnabled)
		{
		    if (Everyplay.IsRecording())
		    {
		        Debug.Log("EVERYPLAY: Stop Recording\n");
		        Everyplay.StopRecording();
		    }
		}
	}
	
	public void PlayRecording()
	{

		if(Menu.Instance.Data.EveryplayEnabled)
		{
	        Debug.Log("EVERYPLAY: Play Last Recording\n");
	        Everyplay.PlayLastRecording();
		}
		else
		{
			// With Everyplay disabled, the player is asked to enable it, and the replay button is
			// hidden because there is nothing to play.
			Menu.Instance.confirmationMenu.Show("Yes Enable Everyplay", "menu_enable_everyplay");
			watchReplayButton.SetActive(false);
			watchReplayButton.GetComponent<UIButton>().isEnabled = false;
		}
	}

	public void WatchReplay() {
		StartCoroutine("_WatchReplay");
	}

	private IEnumerator _WatchReplay()
	{
		// Disabled first so repeated taps cannot start overlapping replay sequences.
		watchReplayButton.GetComponent<UIButton>().isEnabled = false;

		FinishEarly();

		yield return new WaitForSeconds(0.25f);

		StopRecording();

		// Waits one more frame after stopping before asking for the last recording.
		yield return null;

		PlayRecording();

		yield return new WaitForSeconds(2f);

		// Re-enabled after two seconds.
		watchReplayButton.GetComponent<UIButton>().isEnabled = true;
	}
}
