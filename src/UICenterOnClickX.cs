using UnityEngine;

/// <summary>
/// Attach to a collider that should re-center the scroll view or table that it's a part of.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Center Scroll View on Click X")]
public class UICenterOnClickX : MonoBehaviour
{
	UIPanel mPanel;
	UICenterOnChildX mCenter;

	void Start ()
	{
		mCenter = NGUITools.FindInParents<UICenterOnChildX> (gameObject);
		mPanel = NGUITools.FindInParents<UIPanel> (gameObject);
	}

	void OnClick ()
	{
		// A parent UICenterOnChildX takes priority, and if it is disabled the click does nothing.
		// Otherwise only a clipped panel springs to centre this item.
		if (mCenter != null) {
			if (mCenter.enabled) {
				mCenter.CenterOn (transform);
			}
		} else if (mPanel != null && mPanel.clipping != UIDrawCall.Clipping.None) {
			Vector3 offset = mPanel.cachedTransform.InverseTransformPoint (transform.position);
			SpringPanel.Begin (mPanel.cachedGameObject, -offset, 6f);
		}
	}
}
