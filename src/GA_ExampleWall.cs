/*
 * Colours the wall's material mid grey on start.
 */
using UnityEngine;

public class GA_ExampleWall : MonoBehaviour
{
	void Start()
	{
		renderer.material.color = new Color(.5f, .5f, .5f);
	}
}
