// Stand-in for the Unity engine's Resources, TextAsset, Debug, Application and QualitySettings.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly string[] extensions = { ".txt", ".xml", ".json", ".csv" };

		public static Object Load(string path)
		{
			GameObject prefab;
			if (Host.prefabs.TryGetValue(path, out prefab))
			{
				return prefab;
			}
			foreach (string extension in extensions)
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
				if (File.Exists(file))
				{
					TextAsset asset = new TextAsset(File.ReadAllText(file));
					asset.name = Path.GetFileName(path);
					return asset;
				}
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}
	}

	public class TextAsset : Object
	{
		private readonly string content;

		public TextAsset(string text)
		{
			content = text;
		}

		public string text
		{
			get { return content; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogWarning(object message, Object context)
		{
			Console.WriteLine("Warning: " + message);
		}
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			// Only prints the URL here, where Unity hands it to the system to open.
			Console.WriteLine("Application.OpenURL: " + url);
		}
	}

	public static class QualitySettings
	{
		public static int GetQualityLevel()
		{
			return Host.QualityLevel;
		}
	}
}
