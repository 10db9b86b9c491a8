using UnityEngine;

/// <summary>
/// Yes/no question. Yes sends the event given to Show through the EventManager; both answers
/// close the menu.
/// </summary>
public class ConfirmationMenu : MonoBehaviour
{
	public UILabel questionLabel;

	private string pendingEvent;

	public void Show(string eventName, string text)
	{
		pendingEvent = eventName;
		questionLabel.text = Localization.Get(text);
		gameObject.SetActive(true);
	}

	public void OnYes()
	{
		gameObject.SetActive(false);
		EventManager.Get().Trigger(pendingEvent, null);
	}

	public void OnNo()
	{
		gameObject.SetActive(false);
	}
}
