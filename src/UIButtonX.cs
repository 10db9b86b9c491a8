using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Simple button that can be pressed and will send out a message to the specified target.
/// </summary>

[AddComponentMenu("NGUI/Interaction/ButtonX")]
public class UIButtonX : UIButtonColor
{
	static public UIButtonX current;

	public bool dragHighlight = false;
	public string hoverSprite;  // If the button uses an image, this is the sprite name the image will be changed to when hovered over
	public string pressedSprite;  // If the button uses an image, this is the sprite name the image will be changed to when pressed
	public string disabledSprite;  // If the button uses an image, this is the sprite name the image will be changed to when disabled

	public bool pixelSnap = false;

	public float disabledAlpha = 0.25f;
	public UIFont disabledFont = null;

	/// <summary>
	/// Game objects to disable when the button is disabled
	/// </summary>
	public GameObject disableObject = null;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	UILabel[] Labels { get; set; } 
	UIFont Font { get; set; }
	bool DraggedOut { get; set; }

	UIWidget widget;
	float alphaMultiplier = 1f;
	bool alphaUpdateCoroutineStarted = false;

	/// <summary>
	/// Scales the alpha set by the enabled state. Immediate writes it at once. Otherwise a
	/// coroutine eases toward it. That coroutine starts only once and never stops, so later calls
	/// only change its target.
	/// </summary>
	public void SetAlphaMultiplier (float value, bool immediate = false)
	{
		alphaMultiplier = value;
		if (immediate) {
			widget.alpha = (isEnabled ? 1f : disabledAlpha) * alphaMultiplier;
			return;
		}
		if (!alphaUpdateCoroutineStarted && widget != null) {
			alphaUpdateCoroutineStarted = true;
			StartCoroutine ("UpdateAlpha");
		}
	}

	IEnumerator UpdateAlpha ()
	{
		while (true) {
			float targetAlpha = (isEnabled ? 1f : disabledAlpha) * alphaMultiplier;
			// Moves 2 alpha units per second of real time, so a fade from 1 to the default 0.25
			// takes about 0.375 s.
			widget.alpha = Mathf.MoveTowards (widget.alpha, targetAlpha, 2f * RealTime.deltaTime);
			yield return null;
		}
	}

	void Awake ()
	{
		widget = GetComponent<UIWidget> ();
		Labels = GetComponentsInChildren<UILabel> ();
		if (Labels != null && Labels.Length > 0) {
			Font = Labels [0].bitmapFont;
		}
	}

	/// <summary>
	/// Whether the collider is enabled and the widget can be interacted with.
	/// </summary>

	public override bool isEnabled
	{
		get
		{
			// A disabled component counts as not enabled, whatever its colliders say.
			if (!enabled) return false;

			Collider c = collider;
			if (c != null && c.enabled) return true;

			Collider2D b = GetComponent<Collider2D>();
			return (b != null && b.enabled);
		}
		set
		{
			if (widget == null) {
				widget = GetComponent<UIWidget> ();
			}

			// Alpha is written directly only until the fade coroutine has started. After that, the
			// coroutine sets it every frame.
			if (widget != null && !alphaUpdateCoroutineStarted) {
				widget.alpha = value ? 1f : disabledAlpha;
			}

			// The collider, fonts, disableObject and sprite change only when the state actually
			// differs, so setting the same value again does nothing more.
			if (isEnabled != value)
			{
				Collider c = collider;

				if (c != null)
				{
					c.enabled = value;
					if (widget != null && !alphaUpdateCoroutineStarted) {
						widget.alpha = isEnabled ? 1f : disabledAlpha;
					}

					// Fonts swap only when both the first label's original font and a disabled
					// font are known.
					if (Labels != null && Font != null && disabledFont != null) {
						foreach (UILabel label in Labels) 
							label.bitmapFont = value ? Font : disabledFont;
					}
						
					if (disableObject != null) {
						disableObject.SetActive (value);
					}

					SetState(value ? State.Normal : State.Disabled, false);
				}
				else
				{
					Collider2D b = GetComponent<Collider2D>();
					
					if (b != null)
					{
						b.enabled = value;
						SetState(value ? State.Normal : State.Disabled, false);
					}
					else 
					{
						// With no collider of either kind, the component itself is toggled. The
						// getter then reports that.
						enabled = value;
					}
				}
			}
		}
	}

	/// <summary>
	/// Default sprite used by the button
	/// </summary>

	public string normalSprite
	{
		get
		{
			if (!mInitDone) OnInit();
			return mNormalSprite;
		}
		set
		{
			// If the sprite still shows the old normal name, the new one is applied at once.
			// Otherwise it appears only while in the Normal state.
			if (mSprite != null && !string.IsNullOrEmpty(mNormalSprite) && mNormalSprite == mSprite.spriteName)
			{
				mNormalSprite = value;
				SetSprite(value);
			}
			else
			{
				mNormalSprite = value;
				if (mState == State.Normal) SetSprite(value);
			}
		}
	}

	string mNormalSprite;
	UISprite mSprite;

	protected override void OnInit ()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		// The sprite assigned in the editor becomes the normal sprite.
		if (mSprite != null) mNormalSprite = mSprite.spriteName;
	}

	protected override void OnEnable()
	{
		if (isEnabled)
		{
			if (mInitDone)
			{
				// On re-enable, hover is restored from the selected object for controllers or from
				// the hovered object for the mouse. Other schemes reset to Normal.
				if (UICamera.currentScheme == UICamera.ControlScheme.Controller)
				{
					OnHover(UICamera.selectedObject == gameObject);
				}
				else if (UICamera.currentScheme == UICamera.ControlScheme.Mouse)
				{
					OnHover(UICamera.hoveredObject == gameObject);
				}
				else SetState(State.Normal, false);
			}
		}
		else SetState(State.Disabled, true);
	}

	protected override void OnPress (bool isPressed)
	{
		// A new press clears the dragged-out flag; the release keeps it for the click that follows.
		if (isPressed) DraggedOut = false;
		base.OnPress (isPressed);
	}

	/// <summary>
	/// OnDragOver is sent when a drag event gets triggered while hovering over this object.
	/// </summary>

	protected override void OnDragOver()
	{
		// Once a drag has left the button, coming back over it does not restore the highlight.
		if( !DraggedOut )
		{
			if( isEnabled )
			{
				// The highlight follows a drag only if dragHighlight is set or this button started
				// the touch.
				if( dragHighlight || ( UICamera.currentTouch.pressed == gameObject ) )
				{
					base.OnDragOver();
				}
			}
		}
	}

	/// <summary>
	/// OnDragOut is sent when a drag event that started on this game object leaves its area.
	/// </summary>

	protected override void OnDragOut()
	{
		if( !DraggedOut )
		{
			DraggedOut = true;

			if( isEnabled )
			{
				if( dragHighlight || ( UICamera.currentTouch.pressed == gameObject ) )
				{
					base.OnDragOut();
				}
			}
		}
	}
			
	/// <summary>
	/// Process the click event.
	/// </summary>

	protected virtual void OnClick()
	{
		// A press that was dragged off the button does not click.
		if( DraggedOut ) return;
		// current is set only while the onClick delegates run. A click raised from inside them is
		// ignored, and handlers can read which button fired.
		if (current == null && isEnabled)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
		}
	}

	protected override void SetState (UIButtonColor.State state, bool immediate)
	{
		base.SetState(state, immediate);

		switch (state)
		{
		case UIButtonColor.State.Normal: SetSprite(mNormalSprite); break;
		case UIButtonColor.State.Hover: SetSprite(hoverSprite); break;
		case UIButtonColor.State.Pressed: SetSprite(pressedSprite); break;
		case UIButtonColor.State.Disabled: SetSprite(disabledSprite); break;
		}
	}

	/// <summary>
	/// Change the sprite.
	/// </summary>

	protected void SetSprite (string sp)
	{
		// Empty names leave the sprite as it is, so an unset hover, pressed or disabled sprite
		// keeps the previous one.
		if (mSprite != null && !string.IsNullOrEmpty(sp) && mSprite.spriteName != sp)
		{
			mSprite.spriteName = sp;
			if (pixelSnap) mSprite.MakePixelPerfect();
		}
	}
}
