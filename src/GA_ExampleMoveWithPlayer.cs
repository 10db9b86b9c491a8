/*
 * Follows Player each frame 0.5 units above it, and stays put while Player is null.
 */
using UnityEngine;

public class GA_ExampleMoveWithPlayer : MonoBehaviour
{
	public GameObject Player;

	void Update()
	{
		if (Player != null)
		{
			transform.position = Player.transform.position + new Vector3(0, 0.5f, 0);
		}
	}
}
