using UnityEngine;

/// <summary>
/// Scene-wide objects made on first use.
/// </summary>
public static class GlobalObjects
{
	private static Transform _objectPoolRoot;

	/// <summary>
	/// Parent of every battle view.
	/// </summary>
	public static Transform ObjectPoolRootInstance
	{
		get
		{
			if (!_objectPoolRoot)
			{
				_objectPoolRoot = new GameObject("ObjectPoolRoot").transform;
			}
			return _objectPoolRoot;
		}
	}
}
