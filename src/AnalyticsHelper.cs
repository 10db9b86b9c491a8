using UnityEngine;

public static class AnalyticsHelper
{
	/// <summary>
	/// Sends a design event to GameAnalytics and/or writes it to the log.
	/// </summary>
	public static void NewEvent(string eventName, bool gameAnalytics, bool log)
	{
		if (gameAnalytics)
		{
			GA.API.Design.NewEvent(eventName);
		}
		if (log)
		{
			Debug.Log(string.Format("Analytics event: {0}", eventName));
		}
	}
}
