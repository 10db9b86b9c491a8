using UnityEngine;

/// <summary>
/// Score of the analytics example game; hits and the game's end are sent as design events.
/// </summary>
public static class GA_ExampleHighScore
{
	private static int score;

	public static void AddScore(int score, string targetName, Vector3 position)
	{
		GA_ExampleHighScore.score += score;
		GA.API.Design.NewEvent(string.Format("Score:{0}:{1}:{2}", targetName, score, FormatPosition(position)));
	}

	public static void GameOver(Vector3 position)
	{
		GA.API.Design.NewEvent(string.Format("GameOver:{0}:{1}", score, FormatPosition(position)));
		score = 0;
	}

	private static string FormatPosition(Vector3 position)
	{
		return string.Format("({0}, {1}, {2})", position.x, position.y, position.z);
	}
}
