using UnityEngine;

/// <summary>
/// Bonus percent earned by a streak, added to the mission's result on the win screen.
/// </summary>
public class BonusStreak : MonoBehaviour
{
	public int bonusPercentAmount;
}
