// Stand-in for the NGUI toolkit's animated and list parts: UITweener, TweenAlpha, TypewriterEffect, ActiveAnimation,
// AnimationOrTween.Direction, UIGrid, UIPopupList. Tweens and the typewriter run on unscaled frame time (RealTime).
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}

/// <summary>
/// Moves a factor from 0 to 1 (forward) or 1 to 0 (reverse) over duration seconds while enabled, then disables itself.
/// </summary>
public class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float mFactor;
	int mDirection = 1;

	public void ResetToBeginning()
	{
		mFactor = mDirection < 0 ? 1f : 0f;
		OnUpdate(mFactor);
	}

	public void PlayForward()
	{
		mDirection = 1;
		enabled = true;
	}

	public void PlayReverse()
	{
		mDirection = -1;
		enabled = true;
	}

	void Update()
	{
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + mDirection * RealTime.deltaTime / duration) : (mDirection > 0 ? 1f : 0f);
		OnUpdate(mFactor);
		if ((mDirection > 0 && mFactor >= 1f) || (mDirection < 0 && mFactor <= 0f)) enabled = false;
	}

	protected virtual void OnUpdate(float factor)
	{
	}

	internal void Restart(float dur)
	{
		duration = dur;
		mDirection = 1;
		mFactor = 0f;
		enabled = true;
	}
}

/// <summary>
/// Fades the alpha of the widget (or else the panel) on its object from 'from' to 'to'.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tw = go.GetComponent<TweenAlpha>();
		if (tw == null) tw = go.AddComponent<TweenAlpha>();
		tw.from = tw.current;
		tw.to = alpha;
		tw.Restart(duration);
		if (duration <= 0f)
		{
			tw.OnUpdate(1f);
			tw.enabled = false;
		}
		return tw;
	}

	float current
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.alpha;
			UIPanel p = GetComponent<UIPanel>();
			return p != null ? p.alpha : 1f;
		}
	}

	protected override void OnUpdate(float factor)
	{
		float a = Mathf.Lerp(from, to, factor);
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
		{
			w.alpha = a;
			return;
		}
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.alpha = a;
	}
}

/// <summary>
/// Reveals the full text of the label on its object, charsPerSecond characters a second of unscaled time.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
	public float charsPerSecond = 40f;

	UILabel mLabel;
	string mFullText;
	float mShown;
	bool mActive;

	public UILabel Label
	{
		get
		{
			if (mLabel == null) mLabel = GetComponent<UILabel>();
			return mLabel;
		}
	}

	/// <summary>
	/// Starts typing the label's current text from nothing. The typing sound is not modelled.
	/// </summary>
	public void Play(bool playAudio)
	{
		mFullText = Label.text;
		mShown = 0f;
		mActive = true;
		Label.text = string.Empty;
	}

	public void Stop()
	{
		mActive = false;
	}

	public void FinishEarly()
	{
		if (!mActive) return;
		mActive = false;
		Label.text = mFullText;
	}

	void Update()
	{
		if (!mActive) return;
		mShown += charsPerSecond * RealTime.deltaTime;
		int n = System.Math.Min((int)mShown, mFullText.Length);
		Label.text = mFullText.Substring(0, n);
		if (n == mFullText.Length) mActive = false;
	}
}

public class ActiveAnimation : MonoBehaviour
{
	/// <summary>
	/// Enables the animation to play in the given direction.
	/// </summary>
	public static ActiveAnimation Play(Animation anim, Direction playDirection)
	{
		if (anim == null) return null;
		ActiveAnimation aa = anim.gameObject.GetComponent<ActiveAnimation>();
		if (aa == null) aa = anim.gameObject.AddComponent<ActiveAnimation>();
		anim.enabled = true;
		return aa;
	}
}

/// <summary>
/// Lays the active children out in a row (or a column) of cells.
/// </summary>
public class UIGrid : UIWidgetContainer
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool vertical;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			Vector3 pos = t.localPosition;
			pos.x = vertical ? 0f : cellWidth * i;
			pos.y = vertical ? -cellHeight * i : 0f;
			t.localPosition = pos;
			++i;
		}
	}
}

public class UIPopupList : UIWidgetContainer
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mSelected;

	/// <summary>
	/// The chosen item; a change runs onChange with current set to this list.
	/// </summary>
	public string value
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			mSelected = value;
			UIPopupList prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}
}
