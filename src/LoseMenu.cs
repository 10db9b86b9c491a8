/*
 * Runs the defeat screen. Setup shows the screen and picks the revive buttons from the platform,
 * first-time status, respawn count and soft currency, then starts a delayed random lose message.
 * The ReviveTimer coroutine either counts down on the timed revive button or swaps in the untimed
 * one. When it finishes, it disables revive and sets the share button from showShareButton. The
 * property setters write stats into the labels. The replay button stops the Everyplay recording
 * and plays it back, or asks the player to enable Everyplay. Awake must load the flavour text
 * lines before Play runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text.RegularExpressions;

public class LoseMenu : MonoBehaviour
{
	/// <summary>
	/// Backing value for ReviveCost; its setter also writes it to both cost labels, the untimed one
	/// with a leading minus sign.
	/// </summary>
	int _reviveCost;
	public UILabel levelLostLabel;
	public UILabel unitsDestroyedLabel;
	public string unitsDestroyedText;
	public UILabel softCurrencyGainedLabel;
	public UILabel hardCurrencyGainedLabel;
	public UILabel reviveCostLabel;
	public UILabel reviveUntimedCostLabel;
	public UILabel reviveTimerLabel;
	public string reviveTimerText;
	
	public string levelLostText = "LOST CONNECTION - {0}";
	
	public UIButtonX reviveButton;
	public UIButtonX reviveButtonUntimed;
	public UIButtonX reviveWatchVideoButton;
	public UIButtonX reviveFreeButton;
	
	public UIButtonX menuButton;
    public ShareGroup ShareGroup;
	
	public bool alwaysShowReviveButton;
	public bool useReviveCountdown;
	public bool useReviveWatchVideo;
	public GameObject shareButton;
	public bool showShareButton;
	
	public int respawnsAllowed = 1;
	
	public TypewriterEffect loseText;
	
	public GameObject watchReplayButton;
	
	public int Level
	{
		set {
			levelLostLabel.text = Localization.Get ("MISSION FAILED");
		}
	}
	
	public int EnemyUnitsDestroyed
	{
		set {
			// unitsDestroyedText is a localization key whose translation needs a {0} slot for the
			// count.
			unitsDestroyedLabel.text = string.Format(Localization.Get(unitsDestroyedText), value);
		}
	}
	
	public int SoftCurrenctGained
	{
		set {
			softCurrencyGainedLabel.text = value.ToString (Localization.Get ("NumberFormat"));
		}
	}
	
	public int HardCurrenctGained
	{
		set {
			hardCurrencyGainedLabel.text = value.ToString (Localization.Get ("NumberFormat"));
		}
	}
	
	public int ReviveCost
	{
		get {
			return _reviveCost;
		} 
		
		set {
			_reviveCost = value;
			reviveCostLabel.text = "" + value;
			reviveUntimedCostLabel.text = "-" + value;
		}
	}
	
	
	/// <summary>
	/// Localization keys, one per line of the FlavourText_Lose resource after trimming; filled in
	/// Awake and indexed by Play.
	/// </summary>
	string[] loseTextOptions;
	
	public void OnEnable()
	{
        Debug.Log("Setup");
        ShareGroup.Setup();
	}

	void Awake()
	{
		TextAsset myTextAsset = Resources.Load("FlavourText/FlavourText_Lose") as TextAsset;
		if(myTextAsset != null)
		{
			string text = myTextAsset.text;
			text = text.Trim(); // Strip off any leading or trailing white space
			loseTextOptions = Regex.Split(text,"\r\n|\r|\n"); // Split on my arbitrary newline regex of CRLF, CR or LF
		}
		else
		{
			Debug.LogError(string.Format("Couldn't load text file: {0}","FlavourText/FlavourText_Lose"));
		}
	}
	
	public void Setup(float reviveTime) {
		
		gameObject.SetActive(true);
		watchReplayButton.SetActive(true);
		// Re-enables the replay button, which _WatchReplay or PlayRecording may have disabled
		// after an earlier defeat.
		watchReplayButton.GetComponent<UIButton>().isEnabled = true;
		bool firstTimeRevive = Menu.Instance.FirstTimeOnLevel_1_2_or_3();
		
		// Desktop store builds offer no revive at all, and menuButton keeps whatever state it
		// already had.
		if (Platform.Type == PlatformType.Steam || Platform.Type == PlatformType.MacAppStore) {
			reviveFreeButton.gameObject.SetActive(false);
			reviveButton.gameObject.SetActive(false);
			reviveButtonUntimed.gameObject.SetActive(false);
			reviveWatchVideoButton.gameObject.SetActive(false);
		} else if (firstTimeRevive) {
			// Revive the player for FREE if this is their first time on level 1. 2. or 3.
			reviveFreeButton.gameObject.SetActive(true);
			reviveButton.gameObject.SetActive(false);
			reviveButtonUntimed.gameObject.SetActive(false);
			reviveWatchVideoButton.gameObject.SetActive(false);
			
			menuButton.isEnabled = false;
		} else {
			reviveFreeButton.gameObject.SetActive(false);
			
			menuButton.isEnabled = true;
			
			// Once the run's respawn count reaches respawnsAllowed, no paid or video revive is
			// offered; the lose message below still starts.
			if (Menu.Instance.Data.RespawnCount >= respawnsAllowed) {
				reviveButton.gameObject.SetActive(false);
				reviveButtonUntimed.gameObject.SetActive(false);
				reviveWatchVideoButton.gameObject.SetActive(false);
			} else {
				reviveButton.gameObject.SetActive(true);
				if (useReviveWatchVideo) {
					reviveWatchVideoButton.gameObject.SetActive(true);
					reviveWatchVideoButton.isEnabled = MyFyberManager.instance.videoReady;
				}
				
				// At least the default cost, so a player holding exactly the cost can revive.
				if(alwaysShowReviveButton || Menu.Instance.Data.SoftCurrency >= Menu.Instance.dataDefaults.reviveCost)
				{
					// Started and stopped by name so that a timer from an earlier Setup is
					// cancelled; Unity's string StopCoroutine only stops coroutines started by
					// string.
					StopCoroutine("ReviveTimer");
					StartCoroutine("ReviveTimer", reviveTime);
				}
				else
				{
					reviveButton.gameObject.SetActive(false);
					shareButton.SetActive(true);
				}
			}
		}
		
		loseText.Stop();
		loseText.Label.text = "";
		StopCoroutine("Play");
		StartCoroutine("Play");
	}
	 
	public float loseTextDelay = 1.0f;
	/// <summary>
	/// Waits loseTextDelay seconds on NGUI's unscaled RealTime clock, then shows a random message
	/// and saves its index. For example, with 4 options and a last index of 2, Range(0,4) is
	/// re-rolled until it gives 0, 1 or 3.
	/// </summary>
	IEnumerator Play()
	{
		float endTime = RealTime.time + loseTextDelay;
		while(RealTime.time < endTime)
		{
			yield return null;
		}
		int lastIndex = Menu.Instance.Data.LastLoseTextIndex;
		var index = lastIndex;
		// With only one option the re-roll loop could never end, so the stored index is reused
		// instead.
		if (loseTextOptions.Length > 1) {
			while(index == lastIndex)
			{
				index = UnityEngine.Random.Range (0, loseTextOptions.Length);
			}
		}
		Menu.Instance.Data.LastLoseTextIndex = index;
		string loseTextKey = loseTextOptions[index];
		
		loseText.Label.text = Localization.Get(loseTextKey);
		loseText.Play (true);
		WinMenu.StopRecording ();
	}
	
	IEnumerator ReviveTimer(float time)
	{
		reviveButton.isEnabled = true;
		shareButton.SetActive(false);
		if (useReviveCountdown) {
			reviveButtonUntimed.gameObject.SetActive(false);
			// Time falls by the real frame time and is clamped at 0. For example, 5 s at 0.02 s
			// per frame lasts 250 frames.
			while (time > 0) {
				time = Mathf.Max (time - RealTime.deltaTime, 0);
				reviveTimerLabel.text = string.Format (reviveTimerText, time);
				yield return null;
			}
		} else {
			// Without a countdown the timed button is swapped for the untimed one, and the expiry
			// steps below run at once.
			reviveButton.gameObject.SetActive(false);
			reviveButtonUntimed.gameObject.SetActive(true);
		}
		
		// Once time is up, the timed revive can't be pressed and sharing shows only if
		// showShareButton is set.
		reviveButton.isEnabled = false;		
		shareButton.SetActive(showShareButton);
		yield return null;
	}

	public void WatchReplay()
	{
		StartCoroutine("_WatchReplay");
	}
	
	IEnumerator _WatchReplay()
	{
		// Locks the replay button during the sequence; the short wait lets the recording stop
		// before playback.
		watchReplayButton.GetComponent<UIButton>().isEnabled = false;
		yield return new WaitForSeconds(0.25f);
		WinMenu.StopRecording ();
		yield return null;
		
		PlayRecording ();
		yield return new WaitForSeconds(2.0f);
		watchReplayButton.GetComponent<UIButton>().isEnabled = true;
	}
	
	public void PlayRecording()
	{
		if (Menu.Instance.Data.EveryplayEnabled)
		{
			Debug.Log("EVERYPLAY: Play Last Recording\n");
			Everyplay.PlayLastRecording();
		}
		else
		{
			// Everyplay is off, so the player is asked to enable it and the replay button is
			// hidden.
			Menu.Instance.confirmationMenu.Show("Yes Enable Everyplay",Localization.Get("menu_enable_everyplay"));
			watchReplayButton.SetActive(false);
			watchReplayButton.GetComponent<UIButton>().isEnabled = false;
		}
	}
}
