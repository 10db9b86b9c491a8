using System;
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

/// <summary>
/// Unlike UICheckbox, UIToggle is not meant to be used alone -- it's meant to be used as part of a group.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/ToggleCustom")]
public class UIToggleCustom : UIWidgetContainer
{
	static public UIToggleCustom current;

	/// <summary>
	/// Shared registry of enabled toggles used for grouping. Toggles join in OnEnable and leave in
	/// OnDisable.
	/// </summary>
	static public BetterList<UIToggleCustom> list = new BetterList<UIToggleCustom>();

	public int group = 0;
	public UISprite		backgroundA;
	public UISprite		backgroundB;
	public UISprite		backgroundFocused;
	public UIFont		normalFont;
	public UIFont		selectFont;
	public UIFont		lockedFont;
	public Vector3		selectFontOffset;
	public Vector3		lockedFontOffset;
	public UILabel		label;

	public UIWidget		activeSprite;
	public Animation	activeAnimation;
	public bool			startsActive = false;
	public bool			instantTween = false;
	public bool			optionCanBeNone = false;

	
	public List<EventDelegate> onChange = new List<EventDelegate>();

	// OLD and OBSOLETE -- use a new event instead! Kept for backwards compatibility.
	[HideInInspector][SerializeField] string functionName = "OnActivate";
	
	// Kept for backwards compatibility due to a typo. SHOULD BE OBSOLETE!
	[HideInInspector][SerializeField] bool startsChecked = false;

	// OBSOLETE -- use 'activeSprite' instead. Left for compatibility
	[HideInInspector][SerializeField] UISprite checkSprite;
	
	// OBSOLETE -- use 'activeAnimation'. Left for compatibility
	[HideInInspector][SerializeField] Animation checkAnimation;
	
	// OBSOLETE -- use the new EventDelegate.Add() instead.
	[HideInInspector][SerializeField] GameObject eventReceiver;

	bool mIsActive = true;
	bool mStarted = false;
	bool _locked;

	[Obsolete("Use 'value' instead")]
	public bool isChecked { get { return value; } set { this.value = value; } }

	/// <summary>
	/// Whether the toggle is currently active.
	/// </summary>

	public bool value
	{
		get { return mIsActive; }
		set
		{
			// Group 0 means ungrouped. In a group, a started toggle cannot be switched off
			// directly unless optionCanBeNone is set. It goes off only when another toggle in the
			// group turns on.
			if (group == 0 || value || optionCanBeNone || !mStarted)
			{
				Set(value);
			}
		}
	}

	Vector3 labelStartPos;



	/// <summary>
	/// Whether the toggle is locked.
	/// </summary>

	public bool Locked
	{
		get { return _locked; }
		set
		{
			// Reapplies the current state so the label font and offset reflect the lock.
			_locked = value;
			Set( this.value );
		}
	}


	/// <summary>
	/// Return the active toggle within the specified group.
	/// </summary>

	static public UIToggleCustom GetActiveToggle (int group)
	{
		for (int i = 0; i < list.size; ++i)
		{
			UIToggleCustom toggle = list[i];
			if (toggle != null && toggle.group == group && toggle.mIsActive) return toggle;
		}
		return null;
	}

	void OnEnable () { list.Add(this); }
	void OnDisable () { list.Remove(this); }

	/// <summary>
	/// Set the initial value.
	/// </summary>

	void Start ()
	{
		if( label != null )
		{
			labelStartPos = label.transform.localPosition;
		}

		// Starting from the opposite value with mStarted already true sends Set down its full
		// path. Group peers are switched off, and onChange fires at start.
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	/// <summary>
	/// Toggle the state on click.
	/// </summary>

	void OnClick ()
	{
		if (enabled) value = !value;
	}

	/// <summary>
	/// Change the toggle's state.
	/// </summary>

	public void Set(bool state)
	{
		// Visual parts are applied on every call, even when the state does not change.
		if( backgroundA != null )
		{
			backgroundA.gameObject.SetActive( !state );
		}

		if( backgroundB != null )
		{
			backgroundB.gameObject.SetActive( !state );
		}

		if( backgroundFocused != null )
		{
			backgroundFocused.gameObject.SetActive( state );
		}

		// Before Start the label keeps its place; Start captures it and applies the font.
		if (mStarted && label != null && normalFont != null && selectFont != null)
		{
			label.bitmapFont = (state) ? selectFont : Locked? lockedFont: normalFont;
			// The position is reset before any offset is added, so repeated calls do not
			// accumulate it.
			label.transform.localPosition = labelStartPos;
			if( label.bitmapFont == selectFont )
			{
				label.transform.localPosition += selectFontOffset;
			}
			if( label.bitmapFont == lockedFont )
			{
				label.transform.localPosition += lockedFontOffset;
			}
		}

		// Before Start, only the stored state and sprite alpha change. There are no label,
		// group updates or events.
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;

		}
		else if (mIsActive != state)
		{
			if (group != 0 && state)
			{
				// Switching off peers can run handlers that shrink the list. The loop restarts
				// from the beginning whenever its size changes.
				for (int i = 0, imax = list.size; i < imax; ++i)
				{
					UIToggleCustom cb = list[i];
					if (cb != this && cb.group == group) cb.Set(false);

					// If the list changed as a result, start over
					if (list.size != imax)
					{
						imax = list.size;
						i = -1;
					}
				}
			}
			
			mIsActive = state;
			
			if (activeSprite != null)
			{
				if (instantTween)
				{
					activeSprite.alpha = mIsActive ? 1f : 0f;
				}
				else
				{
					TweenAlpha.Begin(activeSprite.gameObject, 0.15f, mIsActive ? 1f : 0f);
				}
			}
			
			// current points at this toggle only while onChange or the legacy message runs.
			current = this;
			
			// onChange takes precedence. The legacy SendMessage is used only when onChange has no
			// valid delegates.
			if (EventDelegate.IsValid(onChange))
			{
				EventDelegate.Execute(onChange);
			}
			else if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				// Legacy functionality (for backwards compatibility)
				eventReceiver.SendMessage(functionName, mIsActive, SendMessageOptions.DontRequireReceiver);
			}
			current = null;
			
			if (activeAnimation != null)
			{
				ActiveAnimation.Play(activeAnimation, state ? Direction.Forward : Direction.Reverse);
			}
		}
	}
}
