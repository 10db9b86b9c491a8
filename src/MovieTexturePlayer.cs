/*
 * Caches the UITexture component on the same game object when it wakes.
 */
using UnityEngine;

public class MovieTexturePlayer : MonoBehaviour
{
	private UITexture texture;
	
	void Awake()
	{
		texture = GetComponent<UITexture>();
	}
	
	void Start()
	{
	}
}
