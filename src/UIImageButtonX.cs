/*
 * Swaps a target sprite between normal, hover, pressed, disabled and unavailable names, and plays
 * named sounds through Menu. The enabled state belongs to the Collider: setting isEnabled flips
 * the collider and restyles alpha, label fonts and a linked object. isAvailable starts true in
 * Awake; when it is false, presses show the unavailable sprite and play the unavailable sound.
 */
using UnityEngine;
/// <summary>
/// This script changes the sprite of the specified target sprite on mouse over and press events.
/// </summary>

[AddComponentMenu("NGUI/UI/Image Button X")]
public class UIImageButtonX : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public string unavailableSprite;

	public UIFont disabledFont = null;

	/// <summary>
	/// Game objects to disable when the button is disabled
	/// </summary>
	public GameObject itemsToDeactivateWhenDisabled = null;

	UIWidget widget;
	public UIFont font = null;
	public string LabelText;
	public bool isAvailable { get; set; } 
	public float disabledAlpha = 0.25f;

	public UILabel[] Labels { get; protected set; } 

	/// <summary>
	/// Whether the button is currently active.
	/// </summary>

	public bool isEnabled
	{
		// Reading this has side effects: it reapplies alpha and label fonts to match the collider,
		// so UpdateImage and OnHover restyle the button each time they check it.
		get
		{
			var collider = GetComponent<Collider> ();
			var colliderEnabled = (collider != null && collider.enabled);

			if (widget != null) {
				widget.alpha = colliderEnabled ? 1f : disabledAlpha;
			}
			if (Labels != null && font != null && disabledFont != null) {
				foreach (UILabel label in Labels) 
					label.bitmapFont = colliderEnabled ? font : disabledFont;
			}
			return colliderEnabled;
		}
		set
		{
			var collider = GetComponent<Collider> ();
			if( collider == null )
			{
				// Without a Collider there is no enabled state to change, so the setter does
				// nothing.
				return;
			}

			// Only a real change restyles the button and refreshes the sprite; setting the same
			// value does nothing.
			if ( collider != null && collider.enabled != value)
			{
				collider.enabled = value;
				if (widget != null) {
					widget.alpha = value ? 1f : disabledAlpha;
				}
				if (Labels != null && font != null && disabledFont != null) {
					foreach (UILabel label in Labels) 
						label.bitmapFont = value ? font : disabledFont;
				}
				if( itemsToDeactivateWhenDisabled != null )
				{
					itemsToDeactivateWhenDisabled.SetActive( value );
				}
				UpdateImage();
			}
		}
	}
	void Awake ()
	{
		isAvailable = true;
		widget = GetComponent<UIWidget> ();
		Labels = GetComponentsInChildren<UILabel> ();
		if (Labels != null && Labels.Length > 0) {
			// The first child label's font is stored as the enabled font, which is restored after
			// disabledFont.
			font = Labels [0].bitmapFont;
		}
	}

	void OnEnable ()
	{
		if (target == null)
			target = GetComponentInChildren<UISprite>();
		UpdateImage();
	}

	private void UpdateImage()
	{
		if (target != null)
		{
			if (isEnabled)
			{
				// IsHighlighted keeps the hover sprite if the pointer is still over the button
				// when it is re-enabled or released.
				target.spriteName = UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite;
			}
			else 
			{
				target.spriteName = disabledSprite;
			}
			target.MakePixelPerfect();
		}
	}

	void OnHover (bool isOver)
	{
		if (isEnabled && target != null)
		{
			target.spriteName = isOver ? hoverSprite : normalSprite;
			target.MakePixelPerfect();

			if( isOver )
			{
				Menu.Instance.PlaySoundEffect( audioClipHover );
			}
		}
	}

	void OnPress (bool pressed)
	{
		if (pressed)
		{
			target.spriteName = isAvailable ? pressedSprite : unavailableSprite;
			target.MakePixelPerfect();
			Menu.Instance.PlaySoundEffect( audioClipPress );
		}
		else
		{
			UpdateImage();
			Menu.Instance.PlaySoundEffect(isAvailable ? audioClipRelease : audioClipUnavailable);
		}
	}
	public string audioClipHover = "Default Button Hover";
	public string audioClipPress = "Default Button Press";
	public string audioClipRelease = "Default Button Release";
	public string audioClipUnavailable = "Default Button Unavailable";
}
