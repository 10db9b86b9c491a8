// Stand-in for the NGUI toolkit's helpers: EventDelegate, BetterList, RealTime, Localization, NGUITools.
// Localization reads the project's "Localization" text asset (first row KEY,<language>,..., then key,<text>,... rows).
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback callback)
	{
		mCallback = callback;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null || callback == null) return null;
		foreach (EventDelegate d in list)
		{
			if (d.mCallback == callback) return d;
		}
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate d = list[i];
			if (d != null && d.mCallback != null) d.mCallback();
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list == null) return false;
		foreach (EventDelegate d in list)
		{
			if (d != null && d.mCallback != null) return true;
		}
		return false;
	}
}

public class BetterList<T>
{
	/// <summary>
	/// Starts with eight slots and doubles when full; NGUI's BetterList starts with no buffer and
	/// grows to at least 32 slots.
	/// </summary>
	public T[] buffer = new T[8];
	public int size;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add(T item)
	{
		if (size == buffer.Length) System.Array.Resize(ref buffer, size * 2);
		buffer[size++] = item;
	}

	public bool Remove(T item)
	{
		int i = System.Array.IndexOf(buffer, item, 0, size);
		if (i < 0) return false;
		--size;
		System.Array.Copy(buffer, i + 1, buffer, i, size - i);
		buffer[size] = default(T);
		return true;
	}
}

/// <summary>
/// Frame time that ignores Time.timeScale.
/// </summary>
public static class RealTime
{
	public static float time
	{
		get { return Time.realtimeSinceStartup; }
	}

	public static float deltaTime
	{
		get { return Time.unscaledDeltaTime; }
	}
}

public class Localization
{
	static Localization mInstance;
	static string[] mLanguages;
	static Dictionary<string, string[]> mTable;
	internal static int mIndex;

	public static Localization instance
	{
		get
		{
			Load();
			return mInstance;
		}
	}

	public static string[] knownLanguages
	{
		get
		{
			Load();
			return mLanguages;
		}
	}

	public static string language
	{
		get
		{
			Load();
			return mLanguages != null && mLanguages.Length > 0 ? mLanguages[mIndex] : null;
		}
		set
		{
			Load();
			if (mLanguages == null) return;
			int i = System.Array.IndexOf(mLanguages, value);
			if (i >= 0) mIndex = i;
		}
	}

	/// <summary>
	/// The key's text in the current language, or the key itself when the table has none.
	/// </summary>
	public static string Get(string key)
	{
		Load();
		string[] row;
		if (key != null && mTable != null && mTable.TryGetValue(key, out row) && mIndex < row.Length && row[mIndex].Length > 0)
		{
			return row[mIndex];
		}
		return key;
	}

	static void Load()
	{
		if (mTable != null) return;
		mTable = new Dictionary<string, string[]>();
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null) return;
		List<List<string>> rows = ParseCsv(asset.text);
		if (rows.Count == 0) return;
		mLanguages = rows[0].GetRange(1, rows[0].Count - 1).ToArray();
		for (int r = 1; r < rows.Count; ++r)
		{
			List<string> row = rows[r];
			if (row.Count < 2 || row[0].Length == 0) continue;
			mTable[row[0]] = row.GetRange(1, row.Count - 1).ToArray();
		}
		mIndex = 0;
		mInstance = new Localization();
	}

	static List<List<string>> ParseCsv(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		foreach (string line in text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
		{
			// Splits at every comma with no quote handling, so a text containing a comma is cut
			// into several fields; NGUI's CSV reader keeps a quoted field with commas whole.
			rows.Add(new List<string>(line.Split(',')));
		}
		return rows;
	}
}

public static class NGUITools
{
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}
