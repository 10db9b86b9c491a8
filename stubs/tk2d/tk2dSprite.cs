// Stand-in for 2D Toolkit's sprite collection and sprites: a collection is a list of sprite names, a sprite shows one by index.
// Host side: tk2dSpriteCollectionData.spriteNames and the settable tk2dBaseSprite.Collection.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();

	public int GetSpriteIdByName(string name)
	{
		return spriteNames.IndexOf(name);
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	public int spriteId;

	public tk2dSpriteCollectionData Collection { get; set; }

	Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	/// <summary>
	/// Shows the collection's sprite of that name; false (sprite unchanged) when the collection lacks it.
	/// </summary>
	public bool SetSprite(string spriteName)
	{
		int id = Collection != null ? Collection.GetSpriteIdByName(spriteName) : -1;
		if (id < 0) return false;
		SetSprite(id);
		return true;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}
