/*
 * Sends an analytics event named by eventName on click, unless a sibling UIImageButtonX reports
 * itself unavailable.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Analytics Event")]
public class UIButtonAnalyticsEvent : MonoBehaviour
{
	UIImageButtonX imageButtonX;
	public string eventName = "Unnamed Event";

	void Awake ()
	{
		imageButtonX = GetComponent<UIImageButtonX> ();
	}

	void OnClick ()
	{
		if (imageButtonX && !imageButtonX.isAvailable) {
			return;
		}
		AnalyticsHelper.NewEvent (eventName, true, true);
	}
}
