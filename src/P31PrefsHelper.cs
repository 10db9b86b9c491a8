/// <summary>
/// A static wrapper that passes key-value preference calls straight to P31Prefs. The getters that
/// take a default check HasKey first, so a missing key yields that default instead of the store's
/// own empty value. Values are persisted by calling Save, which synchronizes the store.
/// </summary>
public static class P31PrefsHelper
{
	public static bool HasKey(string key)
	{
		return P31Prefs.hasKey(key);
	}
	
	public static void DeleteKey (string key)
	{
		P31Prefs.removeObjectForKey(key);
	}

	public static void DeleteAll ()
	{
		P31Prefs.removeAll();
	}
	
	public static void SetInt(string key, int val)
	{
		P31Prefs.setInt(key, val);
	}
	
	/// <summary>
	/// For example, GetInt("x", 5) returns 5 when "x" was never set.
	/// </summary>
	public static int GetInt(string key, int defaultVal)
	{
		if (!HasKey(key))
		{
			return defaultVal;
		}
		
		return GetInt(key);
	}
	
	public static int GetInt(string key)
	{
		return P31Prefs.getInt(key);
	}	
	
	public static void SetString(string key, string val)
	{
		P31Prefs.setString(key, val);
	}
	
	public static string GetString(string key, string defaultVal)
	{
		if (!HasKey(key))
		{
			return defaultVal;
		}
		
		return GetString(key);
	}
	
	public static string GetString(string key)
	{
		return P31Prefs.getString(key);
	}

	public static void SetFloat(string key, float val)
	{
		P31Prefs.setFloat(key, val);
	}

	public static float GetFloat(string key, float defaultVal)
	{
		if (!HasKey(key))
		{
			return defaultVal;
		}

		return GetFloat(key);
	}

	public static float GetFloat(string key)
	{
		return P31Prefs.getFloat(key);
	}

	public static void Save()
	{
		P31Prefs.synchronize();
	}
}
