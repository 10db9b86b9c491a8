using System;
using UnityEngine;

/// <summary>
/// Attaching this script to a draggable scroll view will make it so that when the scrolling stops, the nearest child
/// automatically and smoothly centers on the panel.
/// Use with a panel that has clipping enabled - contents will slide under it, and the edges will be faded as they go.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Center Scroll View on Child X")]
public class UICenterOnChildX : MonoBehaviour
{
	/// <summary>
	/// Movement threshold required for the scroll view to switch to a new page
	/// </summary>
	public float nextPageThreshold;

	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	UIScrollView mScrollView;
	GameObject mCenteredObject;

	/// <summary>
	/// Object that the panel is currently centered on
	/// </summary>

	public GameObject centeredObject { get { return mCenteredObject; } }

	void OnEnable () { Recenter(); }
	void OnDragFinished () { if (enabled) Recenter(); }

	void OnValidate ()
	{
		// Keeps the threshold non-negative. Zero turns paging off.
		nextPageThreshold = Mathf.Abs (nextPageThreshold);
	}


	/// <summary>
	/// If the scroll view has a pagination mechanism, recenter it.
	/// </summary>

	public void Recenter ()
	{
		if (mScrollView == null) {
			mScrollView = NGUITools.FindInParents<UIScrollView> (gameObject);
			if (mScrollView == null) {
				Debug.LogWarning (GetType () + " requires " + typeof(UIScrollView) + " on a parent object in order to work", this);
				enabled = false;
				return;
			} else {
				// These handlers are assigned rather than added, so they replace any other
				// drag-finished handler on the scroll view and its bars.
				mScrollView.onDragFinished = OnDragFinished;
				if (mScrollView.horizontalScrollBar != null) {
					mScrollView.horizontalScrollBar.onDragFinished = OnDragFinished;
				}
				if (mScrollView.verticalScrollBar != null) {
					mScrollView.verticalScrollBar.onDragFinished = OnDragFinished;
				}
			}
		}

		if (mScrollView.panel == null) {
			return;
		}

		// Calculate the panel's center in world coordinates
		Vector3[] corners = mScrollView.panel.worldCorners;
		// Corners 0 and 2 are opposite, so their midpoint is the panel's center.
		Vector3 panelCenter = (corners [2] + corners [0]) * 0.5f;

		// Offset this value by the momentum
		Vector3 pickingPoint = panelCenter - mScrollView.currentMomentum * (mScrollView.momentumAmount * 0.1f);
		// Momentum biases which child counts as nearest. It is then zeroed so it does not keep
		// moving the panel once the spring starts.
		mScrollView.currentMomentum = Vector3.zero;

		float min = float.MaxValue;
		Transform closest = null;
		Transform myTrans = transform;
		int closestIndex = 0;

		// Determine the closest child to the panel's center
		for (int i = 0, imax = myTrans.childCount; i < imax; i++) {
			Transform t = myTrans.GetChild (i);

			float sqrDist = Vector3.SqrMagnitude (t.position - pickingPoint);
			if (sqrDist < min) {
				// Children carrying UIIgnoreChild are never chosen.
				if (t.GetComponent<UIIgnoreChild> () == null) {
					min = sqrDist;
					closest = t;
					closestIndex = i;
				}
			}
		}

		// Does it handle pagination?
		if (nextPageThreshold > 0f) {
			// Paging applies only when the nearest child is the one already centered, meaning the
			// drag did not reach another child on its own.
			if (UICamera.currentTouch != null && mCenteredObject != null && mCenteredObject.transform == myTrans.GetChild (closestIndex)) {
				Vector2 totalDelta = UICamera.currentTouch.totalDelta;
				// A drag right past the threshold moves to the previous child and a drag left
				// moves to the next, stopping at the ends. For example, with threshold 50 and
				// totalDelta.x 80 while child 3 is centered, child 2 is centered.
				if (totalDelta.x > nextPageThreshold) {
					if (closestIndex > 0)
						closest = myTrans.GetChild (closestIndex - 1);
				} else if (totalDelta.x < -nextPageThreshold) {
					if (closestIndex < myTrans.childCount - 1)
						closest = myTrans.GetChild (closestIndex + 1);
				}
			}
		}

		// Center on the child
		CenterOn (closest, panelCenter);
	}

	void CenterOn (Transform target, Vector3 panelCenter)
	{
		if (target != null && mScrollView != null && mScrollView.panel != null) {
			Transform panelTrans = mScrollView.panel.cachedTransform;
			mCenteredObject = target.gameObject;

			// Figure out the difference between the chosen child and the panel's center in local coordinates
			Vector3 cp = panelTrans.InverseTransformPoint (target.position);
			Vector3 cc = panelTrans.InverseTransformPoint (panelCenter);
			// Offsets apply only on axes the scroll view can move. z is always dropped.
			Vector3 localOffset = cp - cc;

			// Offset shouldn't occur if blocked
			if (!mScrollView.canMoveHorizontally)
				localOffset.x = 0f;
			if (!mScrollView.canMoveVertically)
				localOffset.y = 0f;
			localOffset.z = 0f;

			// Spring the panel to this calculated position
			SpringPanel.Begin (mScrollView.panel.cachedGameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
		} else
			mCenteredObject = null;
	}

	/// <summary>
	/// Center the panel on the specified target.
	/// </summary>

	public void CenterOn (Transform target)
	{
		// Does nothing until Recenter has found the scroll view.
		if (mScrollView != null && mScrollView.panel != null) {
			Vector3[] corners = mScrollView.panel.worldCorners;
			Vector3 panelCenter = (corners [2] + corners [0]) * 0.5f;
			CenterOn (target, panelCenter);
		}
	}
}
