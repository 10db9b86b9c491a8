/*
 * Plain data for one event as shown by MenuEventBar: its cost per platform, its state flags and
 * its time window.
 */
using UnityEngine;
using System;
using BG2.Shared;

public class MenuEventData
{
	public BG2.Shared.EventType Type { get; set; }
	public string IconName { get; set; }
	public string Title { get; set; }
	public string Info { get; set; }
	public int MobileCost { get; set; }
	public int SteamCost { get; set; }
	public bool Available { get; set; }
	public bool ComingSoon { get; set; }
	public bool Active { get; set; }
	public DateTime CurrentTime { get; set; }
	public DateTime StartTime { get; set; }
	public DateTime EndTime { get; set; }

	/// <summary>
	/// Reports Type only while Active; otherwise it reports Undefined.
	/// </summary>
	public BG2.Shared.EventType ActiveType
	{
		get
		{
			if (Active)
				return Type;
			else
				return BG2.Shared.EventType.Undefined;
		}
	}
}
