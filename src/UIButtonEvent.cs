using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Event")]
public class UIButtonEvent : MonoBehaviour
{
	public string buttonName;
	UIImageButtonX imageButtonX;
	public string eventName = "OnMenuButtonPressed";

	void Awake ()
	{
		// When null or left empty, falls back to the object's name, which is sent as the event
		// parameter.
		if (string.IsNullOrEmpty(buttonName)) {
			buttonName = gameObject.name;
		}
		imageButtonX = GetComponent<UIImageButtonX> ();
	}

	void OnClick ()
	{
		// A click on an image button marked unavailable sends no event.
		if (imageButtonX && !imageButtonX.isAvailable) {
			return;
		}
		EventManager.Get ().Trigger (eventName, buttonName);
	}
}
