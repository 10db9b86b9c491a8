using UnityEngine;

/// <summary>
/// A number label that counts up (or down) to its Value over countTime seconds.
/// </summary>
public class IntCounter : MonoBehaviour
{
	public UILabel label;
	public float countTime = 1f;

	private int target;
	private int shown;
	private int start;
	private float elapsed;

	public int Value
	{
		get
		{
			return target;
		}
		set
		{
			start = shown;
			target = value;
			elapsed = 0f;
		}
	}

	public void Set(int value)
	{
		target = value;
		shown = value;
		label.text = value.ToString();
	}

	void Update()
	{
		if (shown == target)
		{
			return;
		}
		elapsed += RealTime.deltaTime;
		float t = countTime > 0f ? Mathf.Clamp01(elapsed / countTime) : 1f;
		shown = start + (int)((target - start) * t);
		label.text = shown.ToString();
	}
}
