using UnityEngine;

/// <summary>
/// Scene-wide objects made on first use.
/// </summary>
public static class GlobalObjects
{
	private static Transform _objectPoolRoot;

	/// <summary>
	/// Parent of every battle view. It lives under the current world, so a battle's views go with it.
	/// </summary>
	public static Transform ObjectPoolRootInstance
	{
		get
		{
			Transform world = GameWorldView.GameWorldStatic.transform;
			if (!_objectPoolRoot || _objectPoolRoot.parent != world)
			{
				_objectPoolRoot = new GameObject("ObjectPoolRoot").transform;
				_objectPoolRoot.parent = world;
			}
			return _objectPoolRoot;
		}
	}
}
