/*
 * A UILabel subclass whose OnFill hands geometry straight to UILabel.
 */
using UnityEngine;

public class UILabelX : UILabel
{
	int maxCharactersToShow = 10;

	public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		base.OnFill(verts, uvs, cols);
	}
}
