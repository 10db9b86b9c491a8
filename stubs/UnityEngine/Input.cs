// Stand-in for the Unity engine's Input: answers what the host fed through Host (mouse, buttons, axes, keys).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Alpha5 = 53,
		Alpha6 = 54
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static readonly HashSet<int> mouseHeld = new HashSet<int>();
		internal static readonly HashSet<int> mousePending = new HashSet<int>();
		internal static readonly HashSet<int> mouseDown = new HashSet<int>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> keysPending = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static float GetAxis(string axisName)
		{
			float value;
			// An axis name that was never fed gives 0 in this stub, unlike Unity, which throws an
			// ArgumentException for an axis not set up in its input settings.
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return mouseDown.Contains(button);
		}

		public static Vector3 mousePosition
		{
			get { return mouse; }
		}

		public static bool GetButton(string buttonName)
		{
			return buttons.Contains(buttonName);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		internal static void BeginFrame()
		{
			mouseDown.Clear();
			mouseDown.UnionWith(mousePending);
			mousePending.Clear();
			keysDown.Clear();
			keysDown.UnionWith(keysPending);
			keysPending.Clear();
		}

		internal static void EndFrame()
		{
			mouseDown.Clear();
			keysDown.Clear();
		}

		internal static void Clear()
		{
			mouse = Vector3.zero;
			mouseHeld.Clear();
			mousePending.Clear();
			mouseDown.Clear();
			buttons.Clear();
			axes.Clear();
			keysPending.Clear();
			keysDown.Clear();
		}
	}
}
