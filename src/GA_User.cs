/*
 * Gathers optional user attributes into a Hashtable and queues it as a single GA_User event. All
 * three public NewUser overloads pass their arguments to CreateNewUser and fill the parameters
 * they do not take with null. CreateNewUser skips every absent value, so only supplied fields are
 * sent. Each key comes from GA_ServerFieldTypes.Fields. If nothing was supplied, a warning is
 * logged and no event is queued.
 */
using System;
using System.Collections;
using UnityEngine;

public class GA_User
{
	/// <summary>
	/// Unknown adds no gender entry; only Male and Female map to a value, 'M' or 'F'.
	/// </summary>
	public enum Gender
	{
		Unknown		= 0,
		Male		= 1,
		Female		= 2
	}
	
	/// <summary>
	/// Sends only demographic data; every device, install and account argument is passed as null,
	/// so none of them appear in the event.
	/// </summary>
	public void NewUser(Gender gender, int? birth_year, int? friend_count)
	{
		CreateNewUser(gender, birth_year, friend_count, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
	}
	
	/// <summary>
	/// The install-attribution fields and facebookID are passed as null, and android_adID goes to
	/// the last parameter of CreateNewUser.
	/// </summary>
	public void NewUser(Gender gender, int? birth_year, int? friend_count, String ios_id, String android_id, String platform, String device, String os, String osVersion,
		                  String sdk, String android_adID)
	{
		CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, null, null, null, null, null, null, null, android_adID);
	}
	
	public void NewUser(Gender gender, int? birth_year, int? friend_count, String ios_id, String android_id, String platform, String device, String os, String osVersion,
		                  String sdk, String installPublisher, String installSite, String installCampaign, String installAdgroup, String installAd, String installKeyword, String facebookID, String android_adID)
	{
		CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, installPublisher, installSite, installCampaign, installAdgroup, installAd, installKeyword, facebookID, android_adID);		
	}
	
	private void CreateNewUser(Gender gender, int? birth_year, int? friend_count, String ios_id, String android_id, String platform, String device, String os, String osVersion,
		                  String sdk, String installPublisher, String installSite, String installCampaign, String installAdgroup, String installAd, String installKeyword, String facebookID, String android_adID)
	{	
		// Each key is the server field name that GA_ServerFieldTypes.Fields maps to a FieldType,
		// so the names sent depend on that table.
		Hashtable hash = new Hashtable();
		
		if(gender == Gender.Male)
		{
			// Gender is stored as a char, while every other value in the table is a string.
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'M');
		}
		else if(gender == Gender.Female)
		{
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'F');
		}
		
		// A birth year of 0 counts as absent and is left out, the same as null; 1990 is sent as
		// "1990".
		if(birth_year != null && birth_year.Value != 0)
		{
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Birth_year], birth_year.ToString());
		}

		// A friend count of 0 is still sent, as "0"; only null leaves it out.
		if(friend_count != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Friend_Count], friend_count.ToString());
		}

		// Only null skips a string field, so an empty string is still added and sent.
		if(ios_id != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Ios_id], ios_id);
		}

		if(android_id != null)
		{
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Android_id], android_id);
		}

		if(platform != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Platform], platform);
		}

		if(device != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Device], device);
		}

		if(os != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Os], os);
		}

		if(osVersion != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.OsVersion], osVersion);
		}

		if(sdk != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Sdk], sdk);
		}
		
		if (installPublisher != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallPublisher], installPublisher);
		}
		
		if (installSite != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallSite], installSite);
		}
		
		if (installCampaign != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallCampaign], installCampaign);
		}
		
		if (installAdgroup != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAdgroup], installAdgroup);
		}
		
		if (installAd != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAd], installAd);
		}
		
		if (installKeyword != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallKeyword], installKeyword);
		}
		
		if (facebookID != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.FacebookID], facebookID);
		}
		
		if (android_adID != null)
		{	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.AndroidAdID], android_adID);
		}
		
		// With Unknown gender, birth year null or 0, and every other argument null, the table is
		// empty and the method stops here.
		if(hash.Count == 0)
		{
			GA.LogWarning("GA: No data to send with NewUser event; event will not be added to queue");
			return;
		}
		
		GA_Queue.AddItem(hash, GA_Submit.CategoryType.GA_User, false);
	}
}
