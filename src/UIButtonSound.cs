/*
 * Plays hover, press and release sounds by clip name, and stays silent while a sibling
 * UIToggleCustom is already on.
 */
using UnityEngine;


[AddComponentMenu("NGUI/UI/Button Sound")]
public class UIButtonSound : MonoBehaviour
{
	public string audioClipHover = "Default Button Hover";
	public string audioClipPress = "Default Button Press";
	public string audioClipRelease = "Default Button Release";

	UIToggleCustom toggle;
	bool toggleCheck;

	void Awake ()
	{
		toggle = GetComponent<UIToggleCustom> ();
	}

	void OnHover (bool isOver)
	{
		if (isOver) {
			if (toggle == null || !toggle.value)
				Menu.Instance.PlaySoundEffect (audioClipHover);
		}
	}

	void OnPress (bool pressed)
	{
		if (pressed) {
			if (toggle == null || !toggle.value) {
				Menu.Instance.PlaySoundEffect (audioClipPress);
				// Marks a press that began while the toggle was off, so the release sound still
				// plays even if the toggle has turned on by the time OnClick runs.
				if (toggle != null && !toggle.value) {
					toggleCheck = true;
				}
			}
		}
	}

	void OnClick ()
	{
		if (toggle == null || !toggle.value || toggleCheck) {
			Menu.Instance.PlaySoundEffect (audioClipRelease);
			toggleCheck = false;
		}
	}
}
