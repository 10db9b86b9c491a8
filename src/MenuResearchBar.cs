/*
 * Exposes a bar's title and info labels as text properties.
 */
using UnityEngine;

public class MenuResearchBar : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel infoLabel;

	public string Title
	{
		get
		{
			return titleLabel.text;
		}
		set
		{
			titleLabel.text = value;
		}
	}

	public string Info
	{
		get
		{
			return infoLabel.text;
		}
		set
		{
			infoLabel.text = value;
		}
	}
}
