// Stand-in for the Unity engine's immediate-mode GUILayout: answers, in the next frame's OnGUI only, the text the host typed and the buttons it pressed (Host.TypeText, Host.PressGUIButton).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
	}

	public static class GUILayout
	{
		internal static string typed;
		internal static readonly List<string> pressed = new List<string>();

		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			if (typed == null)
			{
				return text;
			}
			return typed;
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return pressed.Remove(text);
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption();
		}

		internal static void EndGUI()
		{
			typed = null;
			pressed.Clear();
		}
	}
}
