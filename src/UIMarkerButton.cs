/*
 * Level marker: locks or enables its UIButton, shows a star sprite by count, and on click triggers
 * eventName with its name.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Marker Button")]
public class UIMarkerButton : MonoBehaviour
{
	public UISprite lockSprite;
	public UILabel levelNumberLabel;
	public UIFont unlockedFont;
	public UIFont lockedFont;
	public UISprite starSprite;
	public UITexture[] friendPhotos;
	public string FB_Tag;



	public string eventName = "MarkerPressed";
	bool _enabled;
	bool locked;
	int _stars;

	UIButton Button { get; set; }

	UIToggleCustom Toggle  { get; set; }
	void Awake ()
	{
		Button = GetComponent<UIButton> ();
		Toggle = GetComponent<UIToggleCustom> ();
		Stars = 0;
	}

	public bool Locked
	{
		get
		{
			return locked;
		}
		set
		{
			locked = value;

			// Locking disables the button, swaps the label to lockedFont and passes the lock to
			// the sibling toggle.
			Button.isEnabled = !locked;

			levelNumberLabel.bitmapFont = locked ? lockedFont : unlockedFont;
			Toggle.Locked = value;
		}
	}

	public bool Enabled
	{
		get
		{
			return _enabled;
		}
		set
		{
			_enabled = value;

			Button.isEnabled = _enabled;
		}
	}

	public int Stars
	{
		get
		{
			return _stars;
		}
		set
		{
			_stars = value;
			if(_stars > 0)
			{
				starSprite.enabled = true;
				// Counts above 4 reuse the 4 sprite, so 7 gives "Star3_4"; zero or a negative
				// count hides the star.
				starSprite.spriteName = "Star3_" + Mathf.Clamp(_stars, 1, 4);
			}
			else
			{
				starSprite.enabled = false;
			}

		}
	}

	void OnClick()
	{
		EventManager.Get().Trigger(eventName, name);
	}
}
