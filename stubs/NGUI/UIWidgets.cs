// Stand-in for the NGUI toolkit's widgets and panel: UIWidget, UILabel, UISprite, UITexture, UIFont, UIDrawCall, UIPanel, UIWidgetContainer.
// Host side: UIPanel.clipSize (the clip region's size).
using System;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
		SoftClip,
	}
}

public class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	/// <summary>
	/// Snaps the widget's local position to whole pixels.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = (float)Math.Round(pos.x);
		pos.y = (float)Math.Round(pos.y);
		transform.localPosition = pos;
	}

	/// <summary>
	/// Adds this widget's quads; the stand-in's widgets draw none.
	/// </summary>
	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
	}

	internal void Fill()
	{
		OnFill(new BetterList<Vector3>(), new BetterList<Vector2>(), new BetterList<Color32>());
	}
}

public class UILabel : UIWidget
{
	string mText = string.Empty;

	public UIFont bitmapFont { get; set; }

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;
	Vector2 mClipOffset;

	public Vector2 clipSize;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	public UIDrawCall.Clipping clipping { get; set; }

	public Transform cachedTransform
	{
		get { return transform; }
	}

	public GameObject cachedGameObject
	{
		get { return gameObject; }
	}

	/// <summary>
	/// Bottom-left, top-left, top-right, bottom-right of the clip region (centred on clipOffset) in world space.
	/// </summary>
	public Vector3[] worldCorners
	{
		get
		{
			float x0 = mClipOffset.x - clipSize.x * 0.5f;
			float x1 = mClipOffset.x + clipSize.x * 0.5f;
			float y0 = mClipOffset.y - clipSize.y * 0.5f;
			float y1 = mClipOffset.y + clipSize.y * 0.5f;
			Transform t = transform;
			return new Vector3[]
			{
				t.TransformPoint(new Vector3(x0, y0, 0f)),
				t.TransformPoint(new Vector3(x0, y1, 0f)),
				t.TransformPoint(new Vector3(x1, y1, 0f)),
				t.TransformPoint(new Vector3(x1, y0, 0f)),
			};
		}
	}

	/// <summary>
	/// Rebuilds the geometry of every widget under the panel.
	/// </summary>
	public void Refresh()
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			w.Fill();
		}
	}
}
