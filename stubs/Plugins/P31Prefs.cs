// Stand-in for Prime31's P31Prefs key-value store. Values are kept as text; synchronize() writes them all to FilePath
// (one escaped "key=value" line each) and the first use after FilePath is set reads them back from there.
// Host side: FilePath (setting it, even to the same path, forgets the values in memory, as an app restart would).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public static class P31Prefs
{
	static string mFilePath = Path.Combine(Path.GetTempPath(), "P31Prefs.txt");
	static Dictionary<string, string> mValues;

	public static string FilePath
	{
		get { return mFilePath; }
		set
		{
			mFilePath = value;
			mValues = null;
		}
	}

	static Dictionary<string, string> Values
	{
		get
		{
			if (mValues == null)
			{
				mValues = new Dictionary<string, string>();
				if (File.Exists(mFilePath))
				{
					foreach (string line in File.ReadAllLines(mFilePath))
					{
						int eq = line.IndexOf('=');
						if (eq > 0) mValues[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
					}
				}
			}
			return mValues;
		}
	}

	public static bool hasKey(string key)
	{
		return Values.ContainsKey(key);
	}

	public static void removeObjectForKey(string key)
	{
		Values.Remove(key);
	}

	public static void removeAll()
	{
		Values.Clear();
	}

	public static void setInt(string key, int val)
	{
		Values[key] = val.ToString(CultureInfo.InvariantCulture);
	}

	public static int getInt(string key)
	{
		int val;
		string s;
		return Values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out val) ? val : 0;
	}

	public static void setString(string key, string val)
	{
		Values[key] = val ?? string.Empty;
	}

	public static string getString(string key)
	{
		string s;
		return Values.TryGetValue(key, out s) ? s : null;
	}

	public static void setFloat(string key, float val)
	{
		Values[key] = val.ToString("R", CultureInfo.InvariantCulture);
	}

	public static float getFloat(string key)
	{
		float val;
		string s;
		return Values.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out val) ? val : 0f;
	}

	/// <summary>
	/// Writes every value to FilePath; false when the file can't be written.
	/// </summary>
	public static bool synchronize()
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> kv in Values)
		{
			lines.Add(Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value));
		}
		try
		{
			File.WriteAllLines(mFilePath, lines);
			return true;
		}
		catch (IOException)
		{
			return false;
		}
		catch (UnauthorizedAccessException)
		{
			return false;
		}
	}
}
