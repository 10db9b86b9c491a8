/*
 * Setters pass values through Localization.Get, so the getters return the displayed localized text
 * rather than the key that was set.
 */
using UnityEngine;

public class OptionBar : MonoBehaviour
{
	public string titleText;
	public UILabel titleLabel;
	public UILabel infoLabel;
	public UILabel buttonLabel;

	public string Title
	{
		get { return titleLabel.text; }
		set { titleLabel.text = Localization.Get(value); }
	}

	public string Info
	{
		get { return infoLabel.text; }
		set { infoLabel.text = Localization.Get(value); }
	}

	public string ButtonText
	{
		get { return buttonLabel.text; }
		set { buttonLabel.text = Localization.Get(value); }
	}


}
