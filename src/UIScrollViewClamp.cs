using UnityEngine;

/// <summary>
/// This component is intended to be added to objects that require a simple X-Axis clamp.
/// </summary>

public class UIScrollViewClamp: MonoBehaviour
{
	public float	minX;
	public float	maxX;

	// Script Cache
	UIPanel panel;

	void Awake()
	{
		// Cache our UIPanel component.
		panel = GetComponent<UIPanel>();

		return;
	}


	/// <summary>
	/// Runs every frame, so content dragged past minX or maxX is pulled back within the frame.
	/// </summary>
	void Update()
	{
		// We put two vectors on the stack instead of one to make the comparison clearer.

		// It would probably be fine to just change the original, and wouldn;t need to make a copy.
		Vector3	currentVector = transform.localPosition;

		// Make a copy.
		Vector3			evaluatedVector= transform.localPosition;

		// Clamp X.
		evaluatedVector.x	= Mathf.Clamp( currentVector.x, minX, maxX);

		// Move it.
		transform.localPosition	= evaluatedVector;


		// At this point it is unlikely that the UIDraggablePanel will update the clipRange, which it needs to do
		// in order to match the content.  It will do so incrementally, so we don't actually need to change our current x,
		// we just need to do it by the same amount.  In fact, if we were to reset our x coord to what we want, then tell it 
		// to update, we would get undesirable results.

		// Find the differential value...
		Vector3 clampDifferential = evaluatedVector	- currentVector;

		// Apply the actual movement delta to the clipOffset.
		Vector2	currentClipOffset 	= panel.clipOffset;
		// The clip offset moves by the clamp correction, then x is overwritten with the negated
		// clamped x. For example, x 120 with maxX 100 moves to 100 and sets clipOffset.x to -100.
		currentClipOffset.x -= clampDifferential.x;
		currentClipOffset.y -= clampDifferential.y;

		// Finally we have to force the clipOffset (otherwise it would be dragging, since the content is being moved about).
		currentClipOffset.x = -evaluatedVector.x;

		// And re-apply it.
		panel.clipOffset = currentClipOffset;

		return;
	}
}
