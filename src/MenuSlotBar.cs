/*
 * Displays one consumable slot. SetData fills the cost, add and aid labels from a ConsumableData
 * according to the platform. OnCountChanged picks a glow color, and Update pulses the background
 * toward it every second.
 */
using UnityEngine;

public class MenuSlotBar : MonoBehaviour
{
	int hardCost;
	int softCost;
	int addAmount;

	public UILabel titleLabel;
	public UILabel infoLabel;
	public UILabel addAmountLabel;

	public UILabel hardCostLabel;
	public UILabel softCostLabel;

	public UILabel aidAmountLabel;
	public UITexture aidFaceTexture;

	public UISprite background;
	public UIButtonX addButton;
	public UIButtonX aidButton;

	public Color alertColor;
	public Color warningColor;

	Color startColor;
	Color glowColor;

	public bool enableAidButton = true;
	bool _enabled = true;

	public bool Enabled
	{
		get
		{
			return _enabled;
		}
		set
		{
			_enabled = value;
			addButton.gameObject.SetActive(_enabled);
			aidButton.isEnabled = _enabled && enableAidButton;
			background.enabled = _enabled;
			titleLabel.enabled = _enabled;
			infoLabel.enabled = _enabled;
		}
	}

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

	public int AddAmount
	{
		get
		{
			return addAmount;
		}
		set
		{
			addAmount = value;
			addAmountLabel.text = "+" + addAmount;
		}
	}

	public int HardCost
	{
		get
		{
			return hardCost;
		}
		set
		{
			hardCost = value;
			hardCostLabel.text = hardCost.ToString(Localization.Get("NumberFormat"));
			// A cost of zero or less hides its label; this is how SetData hides the hard cost on
			// Steam, Mac App Store and single-currency builds.
			hardCostLabel.gameObject.SetActive(hardCost > 0);
		}
	}

	public int SoftCost
	{
		get
		{
			return softCost;
		}
		set
		{
			softCost = value;
			softCostLabel.text = softCost.ToString(Localization.Get("NumberFormat"));
			softCostLabel.gameObject.SetActive(softCost > 0);
		}
	}

	public int AidAmount
	{
		get
		{
			// Parses the "+"-prefixed label text; int.Parse accepts a leading sign, so "+3" reads
			// as 3.
			return int.Parse(aidAmountLabel.text);
		}
		set
		{
			aidAmountLabel.text = "+" + value;
		}
	}

	public Texture FaceTexture
	{
		get
		{
			return aidFaceTexture.mainTexture;
		}
		set
		{
			aidFaceTexture.mainTexture = value;
		}
	}

	public void SetData(MenuDataDefaults.ConsumableData data)
	{
		if (Platform.Type == PlatformType.Steam || Platform.Type == PlatformType.MacAppStore)
		{
			SoftCost = data.steamSoftCost;
			HardCost = 0;
		}
		else if (Platform.SingleCurrency)
		{
			SoftCost = data.singleCost;
			HardCost = 0;
		}
		else
		{
			HardCost = data.hardCost;
			SoftCost = data.softCost;
		}
		AddAmount = data.addAmount;
		AidAmount = data.aidAmount;
	}

	public void UpdateState()
	{

	}

	public float glowTime = 1.0f;

	void Awake()
	{
		startColor = background.color;
	}

	void Update()
	{
		float t = RealTime.time % 1f;
		// The blend runs from -0.5 to 1.5 over each second, and Color.Lerp clamps it. The color
		// holds at startColor while the value is below 0 and at glowColor while it is above 1; at
		// t 0.25 the value is 1.5, so the color is fully glowColor.
		float glowBlend = Mathf.Sin(t * Mathf.PI * 2) + 0.5f;
		background.color = Color.Lerp(startColor, glowColor, glowBlend);
	}

	public void OnCountChanged(int count)
	{
		switch (count)
		{
			case 0:
				glowColor = alertColor;
				break;
			case 1:
				glowColor = warningColor;
				break;
			// Any count of 2 or more, or a negative count, sets glowColor to startColor, which
			// makes the pulse invisible.
			default:
				glowColor = startColor;
				break;
		}
	}
}
