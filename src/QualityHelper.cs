/*
 * True when Unity's active quality level is the first, index 0.
 */
using UnityEngine;

public static class QualityHelper
{
	public static bool IsLowestQuality()
	{
		return QualitySettings.GetQualityLevel() == 0;
	}
}
