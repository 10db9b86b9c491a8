/*
 * Hides a widget, then on each named EventManager event fades it in, holds it for showTime and
 * fades it out, all on real time.
 */
using System.Collections;
using UnityEngine;

public class WidgetFader : MonoBehaviour
{
	public float fadeOutTime;
	public float fadeInTime = 0.2f;
	public float showTime = 1f;
	public string eventToListenFor = string.Empty;

	UIWidget widget;

	void Awake()
	{
		widget = GetComponent<UIWidget>();
		widget.alpha = 0f;
	}

	void Start()
	{
		if(!string.IsNullOrEmpty(eventToListenFor))
		{
			EventManager.Get().Add(eventToListenFor, Fade);
		}
	}

	void Fade(object param)
	{
		if(gameObject.activeInHierarchy)
		{
			// Restarting keeps a single fade running, and a repeat event starts the fade-in over.
			StopCoroutine("_Fade");
			StartCoroutine("_Fade");
		}
	}

	void OnDisable()
	{
		StopCoroutine("_Fade");
		widget.alpha = 0f;
	}

	IEnumerator _Fade()
	{
		//---fade up---
		float endTime = RealTime.time + fadeInTime;
		while(RealTime.time < endTime)
		{
			// Alpha is the fraction of fadeInTime elapsed: with 0.2 s and 0.05 s left, 1 -
			// 0.05/0.2 = 0.75.
			float alpha = 1f - (endTime - RealTime.time) / fadeInTime;
			widget.alpha = Mathf.Clamp01(alpha);
			yield return null;
		}
		widget.alpha = 1f;

		//---show---
		endTime = RealTime.time + showTime;
		while(RealTime.time < endTime)
		{
			yield return null;
		}

		//---fade out---
		endTime = RealTime.time + fadeOutTime;
		while(RealTime.time < endTime)
		{
			float alpha = (endTime - RealTime.time) / fadeOutTime;
			widget.alpha = Mathf.Clamp01(alpha);
			yield return null;
		}
		widget.alpha = 0f;

		yield break;
	}
}
