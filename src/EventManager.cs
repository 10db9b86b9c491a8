using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene-wide event hub: listeners are called by event name, in the order they were added.
/// Get creates the hub on first use.
/// </summary>
public class EventManager : MonoBehaviour
{
	public delegate void EventCallback(object param);

	private static EventManager instance;

	private Dictionary<string, List<EventCallback>> listeners = new Dictionary<string, List<EventCallback>>();

	public static bool IsValid
	{
		get
		{
			return instance;
		}
	}

	public static EventManager Get()
	{
		if (!instance)
		{
			GameObject go = new GameObject("EventManager");
			go.AddComponent<EventManager>();
		}
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	public void Add(string eventName, EventCallback callback)
	{
		List<EventCallback> list;
		if (!listeners.TryGetValue(eventName, out list))
		{
			list = new List<EventCallback>();
			listeners.Add(eventName, list);
		}
		list.Add(callback);
	}

	public void Remove(string eventName, EventCallback callback)
	{
		List<EventCallback> list;
		if (listeners.TryGetValue(eventName, out list))
		{
			list.Remove(callback);
		}
	}

	public void Trigger(string eventName, object param)
	{
		List<EventCallback> list;
		if (!listeners.TryGetValue(eventName, out list))
		{
			return;
		}

		// A listener removed by an earlier one in this round is skipped.
		EventCallback[] current = list.ToArray();
		foreach (EventCallback callback in current)
		{
			if (list.Contains(callback))
			{
				callback(param);
			}
		}
	}
}
