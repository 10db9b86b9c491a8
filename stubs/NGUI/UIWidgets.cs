// Stand-in for the NGUI toolkit's widgets and panel: UIWidget, UILabel, UISprite, UITexture, UIFont, UIDrawCall, UIPanel, UIWidgetContainer.
// Host side: UIPanel.clipSize (the clip region's size) and the geometry that UIPanel.Refresh asks the widgets to fill.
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

	internal BetterList<Vector3> mVerts;
	internal BetterList<Vector2> mUVs;
	internal BetterList<Color32> mCols;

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
	/// Adds this widget's quads; the base widget draws nothing.
	/// </summary>
	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
	}

	internal void Fill()
	{
		mVerts = new BetterList<Vector3>();
		mUVs = new BetterList<Vector2>();
		mCols = new BetterList<Color32>();
		OnFill(mVerts, mUVs, mCols);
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

	/// <summary>
	/// One unit quad per visible character, laid left to right.
	/// </summary>
	public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		for (int i = 0; i < mText.Length; ++i)
		{
			if (!char.IsWhiteSpace(mText[i])) AddQuad(i, 0f, 1f, 1f, verts, uvs, cols);
		}
	}

	void AddQuad(float x, float y, float w, float h, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		Color32 c = new Color32((byte)(color.r * 255f), (byte)(color.g * 255f), (byte)(color.b * 255f), (byte)(color.a * 255f));
		verts.Add(new Vector3(x, y, 0f));
		verts.Add(new Vector3(x, y + h, 0f));
		verts.Add(new Vector3(x + w, y + h, 0f));
		verts.Add(new Vector3(x + w, y, 0f));
		uvs.Add(new Vector2(0f, 0f));
		uvs.Add(new Vector2(0f, 1f));
		uvs.Add(new Vector2(1f, 1f));
		uvs.Add(new Vector2(1f, 0f));
		for (int i = 0; i < 4; ++i) cols.Add(c);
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
