/*
 * Fades and slides a menu page by easing its UIPanel alpha toward targetAlpha each frame. Show and
 * Hide only set the target and replay the child tweeners. When the alpha falls below 0.001 with a
 * target of 0, the page snaps to 0 and deactivates itself.
 */
using UnityEngine;

public class MenuPage : MonoBehaviour
{
	public float hideOffset = 400;
	public bool slideIn = true;
	public Transform[] slideRoots;

	private UITweener[] tweeners;
	private UIPanel panel;

	float targetAlpha;

	void Awake()
	{
		tweeners = GetComponentsInChildren<UITweener>();
		panel = GetComponent<UIPanel>();
	}

	void Start()
	{
		foreach (UITweener t in tweeners)
		{
			t.ResetToBeginning();
			t.PlayForward();
		}
	}

	void Update()
	{
			if (panel != null)
			{
				if (panel.alpha < 0.001f && targetAlpha == 0)
				{
					// this is done...
					panel.alpha = 0;
					gameObject.SetActive(false);
				}
				else if (panel.alpha > 0.999f && targetAlpha == 1)
				{
					panel.alpha = 1;
				}
				else
				{
					// Mathf.Lerp clamps its factor to 1, so in a frame whose delta exceeds a
					// quarter of tweenSpeed the alpha jumps straight to the target.
					panel.alpha = Mathf.Lerp(panel.alpha, targetAlpha, RealTime.deltaTime / Menu.Instance.tweenSpeed * 4);
				}

				if (targetAlpha == 1)
				{
					if (Menu.Instance.CurrentPage == this)
					{
						Menu.Instance.inputBlocker.gameObject.SetActive(panel.alpha < 0.9f);
					}
				}

				foreach (Transform t in slideRoots)
				{
					// The offset follows the fade: at alpha 0.5 with a hideOffset of 400, the
					// roots sit 200 units to the right.
					t.localPosition = new Vector3((1-panel.alpha) * hideOffset, 0, 0);
				}
			}
	}

	public void Show()
	{
		gameObject.SetActive(true);
		Menu.Instance.inputBlocker.gameObject.SetActive(true);
		targetAlpha = 1;
		foreach (UITweener t in tweeners)
		{
			t.ResetToBeginning();
			t.PlayForward();
		}
	}

	void Initialise()
	{
		Debug.Log("Initialised " + gameObject.name + "\n");
		panel.alpha = 0;
		targetAlpha = 1;
		foreach (UITweener t in tweeners)
		{
			t.ResetToBeginning();
			t.PlayForward();
		}
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	public void Hide(bool immediate)
	{
		targetAlpha = 0;

		// With immediate set, the next Update sees an alpha of 0 and deactivates the page.
		if (immediate && panel != null)
		{
			panel.alpha = 0;
		}

		if (tweeners != null)
		{
			foreach (UITweener t in tweeners)
			{
				t.PlayReverse();
			}
		}
	}

	void ActivateColliders(bool activate, string excludedName)
	{
		Collider[] allColliders = gameObject.GetComponentsInChildren<Collider>();
		foreach (Collider c in allColliders)
		{
			if (c.gameObject.name != excludedName)
				c.enabled = activate;
		}
	}
}
