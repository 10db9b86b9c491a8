// Stand-in for the NGUI toolkit's button states (UIButtonColor, UIButton) and event camera (UICamera).
// Host side: UICamera.Send and UICamera.Click deliver NGUI events to an object as messages, with UICamera's current* statics set.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	protected bool mInitDone;
	protected UIWidget mWidget;
	protected State mState = State.Normal;

	/// <summary>
	/// Whether the button's collider (3D or 2D) is on and the component is enabled.
	/// </summary>
	public virtual bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider c = collider;
			if (c != null) return c.enabled;
			Collider2D b = GetComponent<Collider2D>();
			return b != null && b.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider c = collider;
			Collider2D b = GetComponent<Collider2D>();
			if (c != null) c.enabled = value;
			else if (b != null) b.enabled = value;
			else
			{
				enabled = value;
				return;
			}
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	protected virtual void OnInit()
	{
		mInitDone = true;
		mWidget = GetComponent<UIWidget>();
	}

	void Start()
	{
		if (!mInitDone) OnInit();
	}

	protected virtual void OnEnable()
	{
		if (!isEnabled) SetState(State.Disabled, true);
		else if (mInitDone) SetState(UICamera.IsHighlighted(gameObject) ? State.Hover : State.Normal, true);
	}

	protected virtual void OnHover(bool isOver)
	{
		if (isEnabled) SetState(isOver ? State.Hover : State.Normal, false);
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!isEnabled) return;
		if (isPressed) SetState(State.Pressed, false);
		else SetState(UICamera.IsHighlighted(gameObject) ? State.Hover : State.Normal, false);
	}

	protected virtual void OnDragOver()
	{
		if (isEnabled) SetState(State.Pressed, false);
	}

	protected virtual void OnDragOut()
	{
		if (isEnabled) SetState(State.Normal, false);
	}

	protected virtual void SetState(State state, bool immediate)
	{
		if (!mInitDone) OnInit();
		mState = state;
	}
}

public class UIButton : UIButtonColor
{
}

public class UICamera : MonoBehaviour
{
	public enum ControlScheme
	{
		Mouse,
		Touch,
		Controller,
	}

	public class MouseOrTouch
	{
		public GameObject pressed;
		public Vector2 totalDelta;
	}

	public static ControlScheme currentScheme = ControlScheme.Mouse;
	public static GameObject selectedObject;
	public static GameObject hoveredObject;
	public static MouseOrTouch currentTouch;

	internal static MouseOrTouch mTouch = new MouseOrTouch();

	public static bool IsHighlighted(GameObject go)
	{
		if (go == null) return false;
		if (currentScheme == ControlScheme.Controller) return selectedObject == go;
		return hoveredObject == go;
	}

	/// <summary>
	/// Host side: sends one NGUI event (OnHover, OnPress, OnClick, OnDrag, OnDragOver, OnDragOut...) to the target.
	/// OnHover and OnPress update hoveredObject, selectedObject and the touch's pressed object; OnDrag adds its Vector2 to totalDelta.
	/// </summary>
	public static void Send(GameObject target, string eventName, object arg)
	{
		if (eventName == "OnHover")
		{
			if ((bool)arg) hoveredObject = target;
			else if (hoveredObject == target) hoveredObject = null;
		}
		else if (eventName == "OnPress" && (bool)arg)
		{
			mTouch.pressed = target;
			mTouch.totalDelta = new Vector2(0f, 0f);
			selectedObject = target;
		}
		else if (eventName == "OnDrag" && arg is Vector2)
		{
			Vector2 d = (Vector2)arg;
			mTouch.totalDelta = new Vector2(mTouch.totalDelta.x + d.x, mTouch.totalDelta.y + d.y);
		}

		currentTouch = mTouch;
		if (arg == null) target.SendMessage(eventName, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(eventName, arg, SendMessageOptions.DontRequireReceiver);
		currentTouch = null;

		if (eventName == "OnPress" && !(bool)arg) mTouch.pressed = null;
	}

	/// <summary>
	/// Host side: a click as NGUI delivers it, OnPress(true), OnPress(false), then OnClick.
	/// </summary>
	public static void Click(GameObject target)
	{
		Send(target, "OnPress", true);
		Send(target, "OnPress", false);
		Send(target, "OnClick", null);
	}
}
