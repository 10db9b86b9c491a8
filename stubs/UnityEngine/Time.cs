// Stand-in for the Unity engine's Time: frame time only, advanced by Host.Frame.
namespace UnityEngine
{
	/// <summary>
	/// Values change only when the host sets them, whereas Unity's realtimeSinceStartup also moves
	/// on within a frame.
	/// </summary>
	public static class Time
	{
		internal static float delta;
		internal static float now;
		internal static float real;
		internal static float scale = 1f;
		internal static float unscaled;

		public static float deltaTime
		{
			get { return delta; }
		}

		public static float time
		{
			get { return now; }
		}

		public static float timeScale
		{
			get { return scale; }
			set { scale = value; }
		}

		public static float unscaledDeltaTime
		{
			get { return unscaled; }
		}

		public static float realtimeSinceStartup
		{
			get { return real; }
		}
	}
}
