/*
 * Each time StartGame fires, shows the current level's maximum point total in a label, but only
 * while this object is active.
 */
using UnityEngine;

public class MenuDebugText : MonoBehaviour
{
	public UILabel totalEnemiesLabel;
	public string totalEnemiesTextFormat = "LEVEL POINTS: {0}";

	public void Awake()
	{
		EventManager.Get().Add("StartGame", OnStartGame);
	}

	private void OnStartGame(object param)
	{
		if (gameObject.activeSelf)
		{
			int maxPoints = LevelLoading.Instance.GetProceduralData(Menu.Instance.Data.CurrentLevelIndex).GetMaxPointsForLevel();
			totalEnemiesLabel.text = string.Format(totalEnemiesTextFormat, maxPoints);
		}
	}
}
