// Host side of the toolkit and SDK stand-ins (NGUI, GameAnalytics, Plugins): forgets their static state between runs.
using UnityEngine;

internal static class ToolkitHost
{
	/// <summary>
	/// UICamera back to the mouse with nothing hovered, selected or pressed; Localization back to its first language;
	/// GA_Queue emptied; Everyplay, MATBinding and MyFyberManager forgotten; P31Prefs re-read from its file at next use.
	/// </summary>
	internal static void Reset()
	{
		UICamera.currentScheme = UICamera.ControlScheme.Mouse;
		UICamera.selectedObject = null;
		UICamera.hoveredObject = null;
		UICamera.currentTouch = null;
		UICamera.mTouch = new UICamera.MouseOrTouch();
		UIPopupList.current = null;
		Localization.mIndex = 0;
		GA_Queue.Items.Clear();
		Everyplay.mRecording = false;
		Everyplay.mHasRecording = false;
		Everyplay.PlaybackCount = 0;
		MATBinding.AdvertiserId = null;
		MATBinding.ConversionKey = null;
		MATBinding.SessionCount = 0;
		MyFyberManager.instance = null;
		P31Prefs.FilePath = P31Prefs.FilePath;
	}
}
