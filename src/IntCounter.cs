using UnityEngine;

/// <summary>
/// Sits on a UILabel and counts its number up (or down) to Value over countTime seconds.
/// </summary>
public class IntCounter : MonoBehaviour
{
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
		GetComponent<UILabel>().text = value.ToString();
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
		GetComponent<UILabel>().text = shown.ToString();
	}
}
