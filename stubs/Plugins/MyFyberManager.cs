// Stand-in for the project's wrapper around the Fyber video-ad SDK: an ad service where a request makes a video ready
// and playing a ready video counts as watched to the end. No video is ready until one is requested.
using System;
using UnityEngine;

public class MyFyberManager : MonoBehaviour
{
	public static MyFyberManager instance;

	public bool videoReady;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Makes a video ready at once and tells the callback, if any, that one is available.
	/// </summary>
	public void RequestVideoAd(Action<bool> callback)
	{
		videoReady = true;
		if (callback != null) callback(true);
	}

	/// <summary>
	/// Plays the ready video; the callback hears true when one was ready (watched to the end), false otherwise.
	/// </summary>
	public void PlayVideo(Action<bool> onFinished)
	{
		bool watched = videoReady;
		videoReady = false;
		if (onFinished != null) onFinished(watched);
	}
}
