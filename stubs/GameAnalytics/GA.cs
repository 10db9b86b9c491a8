// Stand-in for the GameAnalytics SDK: GA (API.Design, LogWarning), GA_Submit's categories, GA_Queue, GA_ServerFieldTypes.
// Nothing is sent anywhere; GA_Queue keeps every item with its category (host side: GA_Queue.Items, GA_Queue.Item).
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GA_Design
{
	/// <summary>
	/// Queues a design event under the key "event_id".
	/// </summary>
	public void NewEvent(string eventName)
	{
		Hashtable parameters = new Hashtable();
		parameters.Add("event_id", eventName);
		GA_Queue.AddItem(parameters, GA_Submit.CategoryType.GA_Event, true);
	}
}

public class GA_API
{
	public GA_Design Design = new GA_Design();
}

public class GA : MonoBehaviour
{
	public static GA_API API = new GA_API();

	public static void LogWarning(string message)
	{
		Debug.LogWarning(message, null);
	}
}

public static class GA_Submit
{
	public enum CategoryType
	{
		GA_User,
		GA_Event,
	}
}

public static class GA_Queue
{
	public class Item
	{
		public Hashtable Parameters;
		public GA_Submit.CategoryType Category;
	}

	public static readonly List<Item> Items = new List<Item>();

	public static void AddItem(Hashtable parameters, GA_Submit.CategoryType type, bool stack)
	{
		Item item = new Item();
		item.Parameters = parameters;
		item.Category = type;
		Items.Add(item);
	}
}

public static class GA_ServerFieldTypes
{
	public enum FieldType
	{
		Gender,
		Birth_year,
		Friend_Count,
		Ios_id,
		Android_id,
		Platform,
		Device,
		Os,
		OsVersion,
		Sdk,
		InstallPublisher,
		InstallSite,
		InstallCampaign,
		InstallAdgroup,
		InstallAd,
		InstallKeyword,
		FacebookID,
		AndroidAdID,
	}

	/// <summary>
	/// Each field's server name: the enum name in lower case, words split by '_' (OsVersion is "os_version").
	/// </summary>
	public static readonly Dictionary<FieldType, string> Fields = MakeFields();

	static Dictionary<FieldType, string> MakeFields()
	{
		Dictionary<FieldType, string> fields = new Dictionary<FieldType, string>();
		foreach (FieldType type in System.Enum.GetValues(typeof(FieldType)))
		{
			string name = type.ToString();
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < name.Length; ++i)
			{
				if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1])) sb.Append('_');
				sb.Append(char.ToLowerInvariant(name[i]));
			}
			fields.Add(type, sb.ToString());
		}
		return fields;
	}
}
