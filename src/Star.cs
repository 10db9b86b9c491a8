using UnityEngine;
using System.Collections;

/// <summary>
/// One result star: the slider shows how full it is, and the full sprite fades in when the star
/// is earned.
/// </summary>
public class Star : MonoBehaviour
{
	public UISprite fullSprite;
	public UISlider Slider;
	public float playTime = 0.5f;

	public bool Done { get; private set; }

	public void Reset()
	{
		StopCoroutine("Animate");
		Done = false;
		fullSprite.alpha = 0f;
		Slider.value = 0f;
	}

	public void ShowInstantly()
	{
		StopCoroutine("Animate");
		fullSprite.alpha = 1f;
		Slider.value = 1f;
		Done = true;
	}

	public void Play()
	{
		Done = false;
		Slider.value = 1f;
		StopCoroutine("Animate");
		StartCoroutine("Animate");
	}

	IEnumerator Animate()
	{
		float elapsed = 0f;
		fullSprite.alpha = 0f;
		while (elapsed < playTime)
		{
			yield return null;
			elapsed += RealTime.deltaTime;
			fullSprite.alpha = Mathf.Clamp01(elapsed / playTime);
		}
		fullSprite.alpha = 1f;
		Done = true;
	}
}
