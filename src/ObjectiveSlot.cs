/*
 * Binds an objective's text and integer reward to two labels.
 */
using UnityEngine;

public class ObjectiveSlot : MonoBehaviour
{
	public UILabel textLabel;
	public UILabel rewardLabel;

	public string Text
	{
		get { return textLabel.text; }
		set { textLabel.text = value; }
	}

	public int Reward
	{
		// The setter writes 5 as "+5", and int.Parse reads the sign back as 5.
		get { return int.Parse(rewardLabel.text); }
		set { rewardLabel.text = "+" + value; }
	}

}
