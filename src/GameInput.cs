using UnityEngine;

/// <summary>
/// Pointer and debug input for the battle.
/// </summary>
public static class GameInput
{
	public static bool EnableDebugKeys { get; set; }

	/// <summary>
	/// Where the ray through the mouse position meets the world plane z = 0; null with no camera.
	/// </summary>
	public static Vector3? GetMousePositionWorld()
	{
		Camera camera = Camera.main;
		if (camera == null)
		{
			return null;
		}
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		if (ray.direction.z == 0f)
		{
			return new Vector3(ray.origin.x, ray.origin.y, 0f);
		}
		float distance = -ray.origin.z / ray.direction.z;
		return new Vector3(ray.origin.x + ray.direction.x * distance, ray.origin.y + ray.direction.y * distance, 0f);
	}
}
