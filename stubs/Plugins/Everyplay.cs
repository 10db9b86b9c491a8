// Stand-in for the Everyplay gameplay recorder: plain recording state, nothing is captured.
// Host side: StartRecording (the SDK's own call, which src leaves to the SDK's prefab) and PlaybackCount.
using UnityEngine;

public class Everyplay : MonoBehaviour
{
	internal static bool mRecording;
	internal static bool mHasRecording;

	public static int PlaybackCount { get; internal set; }

	public static void StartRecording()
	{
		mRecording = true;
	}

	public static bool IsRecording()
	{
		return mRecording;
	}

	public static void StopRecording()
	{
		if (mRecording) mHasRecording = true;
		mRecording = false;
	}

	/// <summary>
	/// Plays the last finished recording; with none, nothing plays.
	/// </summary>
	public static void PlayLastRecording()
	{
		if (mHasRecording) PlaybackCount++;
	}
}
