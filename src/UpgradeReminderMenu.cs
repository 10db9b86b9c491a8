/*
 * Shows the menu and, after textDelay seconds of real time, types out text through the typewriter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeReminderMenu : MonoBehaviour
{
	public TypewriterEffect typewriter;
	public float textDelay = 0.25f;
	public string text = "UPGRADING YOUR SHIPS IS A GOOD INVESTMENT AND A VITAL PART OF SURVIVAL.";

	public void Setup()
	{
		gameObject.SetActive(true);
		typewriter.Stop();
		typewriter.Label.text = string.Empty;

		// Stopping first restarts the delay when Setup is called again, so only one reveal runs.
		StopCoroutine("Play");
		StartCoroutine("Play");
	}

	IEnumerator Play()
	{
		float endTime = RealTime.time + textDelay;
		while(RealTime.time < endTime)
		{
			yield return null;
		}

		typewriter.Label.text = text;
		typewriter.Play(true);
	}
}
