// Stand-in for the NGUI toolkit's scrolling parts: SpringPanel, UIProgressBar, UISlider, UIScrollView.
// UIScrollView and UIProgressBar take OnPress/OnDrag messages (UICamera.Send) on their own object.
using UnityEngine;

/// <summary>
/// Eases a panel's local position toward a target on unscaled time, moving its clip offset the opposite way.
/// </summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target;
	public float strength = 10f;
	public OnFinished onFinished;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		Vector3 after = before + (target - before) * Mathf.Clamp01(strength * RealTime.deltaTime);
		bool done = (target - after).magnitude < 0.01f;
		if (done) after = target;
		t.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector2 co = panel.clipOffset;
			panel.clipOffset = new Vector2(co.x - (after.x - before.x), co.y - (after.y - before.y));
		}

		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}
}

public class UIProgressBar : UIWidgetContainer
{
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}

	void OnPress(bool isPressed)
	{
		if (!isPressed && onDragFinished != null) onDragFinished();
	}
}

public class UISlider : UIProgressBar
{
}

/// <summary>
/// A drag (OnDrag with a Vector2 delta) moves the panel's content on the allowed axes and sets the momentum from that delta;
/// the release (OnPress false) ends the drag.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public float momentumAmount = 35f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public OnDragNotification onDragFinished;

	public Vector3 currentMomentum { get; set; }

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	public bool canMoveHorizontally
	{
		get { return movement != Movement.Vertical; }
	}

	public bool canMoveVertically
	{
		get { return movement != Movement.Horizontal; }
	}

	void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			currentMomentum = Vector3.zero;
			SpringPanel sp = GetComponent<SpringPanel>();
			if (sp != null) sp.enabled = false;
		}
		else if (onDragFinished != null) onDragFinished();
	}

	void OnDrag(Vector2 delta)
	{
		Vector3 offset = new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f);
		transform.localPosition = transform.localPosition + offset;
		UIPanel p = panel;
		if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - offset.x, p.clipOffset.y - offset.y);
		currentMomentum = offset * (0.01f * momentumAmount);
	}
}
