using UnityEngine;

/// <summary>
/// A land target placed in the scene; killed with the enemies when the world clears them.
/// </summary>
public class Building : MonoBehaviour
{
	public void Kill()
	{
		Destroy(gameObject);
	}
}
