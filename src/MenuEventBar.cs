/*
 * Presents one MenuEventData as a bar. Set copies the title, info, platform cost, hours left and
 * icon into labels. It then switches between the activation controls and the time-left label,
 * depending on whether the event is active.
 */
using UnityEngine;
using System.Globalization;

public class MenuEventBar : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel infoLabel;
	public UILabel activateLabel;
	public UILabel activationCostLabel;
	public UILabel timeLeftLabel;
	public UISprite iconSprite;
	public UIButtonX activateButton;
	public UISprite background;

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

	public int ActivationCost
	{
		get
		{
			// Reads the cost back from its formatted label; NumberStyles.Number accepts group
			// separators, and Abs drops any sign.
			return Mathf.Abs(int.Parse(activationCostLabel.text, NumberStyles.Number));
		}
		set
		{
			activationCostLabel.text = value.ToString(Localization.Get("NumberFormat"));
		}
	}

	public int HoursLeft
	{
		get
		{
			// Reads back the leading number of the text written by the setter, e.g. "3 HOURS
			// REMAINING" gives 3.
			return int.Parse(timeLeftLabel.text.Split(' ')[0]);
		}
		set
		{
			// Plural only above 1; 1, 0 and negative values use the singular.
			timeLeftLabel.text = value + (value > 1 ? " HOURS REMAINING" : " HOUR REMAINING");
		}
	}

	public void Set(MenuEventData data)
	{
		Title = data.Title;
		Info = data.Info;
		ActivationCost = (Platform.Type == PlatformType.Mobile) ? data.MobileCost : data.SteamCost;
		// Whole hours are truncated and then 1 is added, so 2.5 hours left shows 3 and ten minutes
		// left shows 1.
		HoursLeft = (int)(data.EndTime - data.CurrentTime).TotalHours + 1;

		activateButton.gameObject.SetActive(data.Available);

		iconSprite.spriteName = data.IconName;

		// hide the background if coming soon
		background.enabled = !data.ComingSoon;

		if (data.Active)
		{
			activateLabel.enabled = false;
			activationCostLabel.gameObject.SetActive(false);
			timeLeftLabel.enabled = true;
			activateButton.isEnabled = false;
		}
		else
		{
			activateLabel.enabled = true;
			activationCostLabel.gameObject.SetActive(true);
			timeLeftLabel.enabled = false;
			activateButton.isEnabled = true;
		}
	}

	public void Activate()
	{
		gameObject.SetActive(true);
	}

	public void Deactivate()
	{
		gameObject.SetActive(false);
	}
}
