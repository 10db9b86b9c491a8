/*
 * Sends game requests to a web server and hands typed responses back through callbacks. Each
 * public call starts a coroutine that serializes the request to JSON, posts it as the "request"
 * field to the base address plus the endpoint name, and waits for the transfer. Failed transfers
 * and unparseable replies are turned into a fresh response with Success false, so callers handle
 * errors through the same callback. A single instance persists across scene loads, and Awake
 * destroys any later duplicate.
 */
using UnityEngine;
using System;
using System.Collections;
using BG2.Shared;
using Newtonsoft.Json;

public class GameServer : MonoBehaviour, IGameServer
{
	private static GameServer instance = null;

	public static GameServer Instance
	{
		get
		{
			// Relies on Awake of a GameServer on the instantiated object to fill instance; if that
			// never runs, this returns null.
			if (instance == null)
			{
				GameObject prefab = Resources.Load<GameObject>("FacebookHelper");
				GameObject go = (GameObject)Instantiate(prefab);
				go.name = "GameServer";
			}
			return instance;
		}
	}
	
	/// <summary>
	/// The endpoint name is appended with no separator, so this must end with a slash.
	/// </summary>
	string _url = "http://gameserver.example/home/";
	
	void Awake()
	{
		if (instance != null)
		{
			Debug.LogError("GameServer instance already exists!\n");
			// DestroyImmediate removes the duplicate at once, before any of its methods can send
			// requests.
			DestroyImmediate(this.gameObject);
			
			return;
		}
		
		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	public void SubmitMaximumLevelReached(SubmitMaximumLevelReachedRequest request, Action<SubmitMaximumLevelReachedResponse> responseCallback)
	{
		StartCoroutine(SubmitMaximumLevelReachedInternal(request, responseCallback));
	}
	
	public void GetFriends(GetFriendsRequest request, Action<GetFriendsResponse> responseCallback)
	{
		StartCoroutine(GetFriendsInternal(request, responseCallback));
	}
	
	public void GetCurrentEvent(GetCurrentEventRequest request, Action<GetCurrentEventResponse> responseCallback)
	{
		StartCoroutine(GetCurrentEventInternal(request, responseCallback));
	}
	
	public void GetOilDelivery(GetOilDeliveryRequest request, Action<GetOilDeliveryResponse> responseCallback)
	{
		StartCoroutine(GetOilDeliveryInternal(request, responseCallback));
	}
	
	private IEnumerator GetCurrentEventInternal(GetCurrentEventRequest request, Action<GetCurrentEventResponse> responseCallback)
	{
		// Returns the iterator unstarted; nothing is sent until StartCoroutine iterates it.
		return SubmitRequest("GetCurrentEvent", request, responseCallback);
	}
	
	private IEnumerator GetFriendsInternal(GetFriendsRequest request, Action<GetFriendsResponse> responseCallback)
	{
		return SubmitRequest("GetFriends", request, responseCallback);
	}
	
	private IEnumerator SubmitMaximumLevelReachedInternal(SubmitMaximumLevelReachedRequest request, Action<SubmitMaximumLevelReachedResponse> responseCallback)
	{
		return SubmitRequest("SubmitMaximumLevelReached", request, responseCallback);
	}
	
	private IEnumerator GetOilDeliveryInternal(GetOilDeliveryRequest request, Action<GetOilDeliveryResponse> responseCallback)
	{
		return SubmitRequest("GetOilDelivery", request, responseCallback);
	}
	
	private IEnumerator SubmitRequest<TReq, TResp>(string name, TReq request, Action<TResp> responseCallback) 
			where TReq : BaseRequest<TResp>, new() 
			where TResp : BaseResponse, new()
	{
		WebRequest webRequest = new WebRequest(_url + name);
		webRequest.AddData("request", JsonConvert.SerializeObject(request));
		
		yield return StartCoroutine(webRequest.MakeRequest());
		
		if (!webRequest.Success)
		{
			// After logging, the caller still gets a response with Success false rather than no
			// callback.
			Debug.Log(webRequest.Success + " " + webRequest.Error + " " + webRequest.ErrorCode);
			
			TResp failedResponse = new TResp();
			failedResponse.Success = false;
			responseCallback(failedResponse);
			
			yield break;
		}
		
		TResp result;
		try
		{
			result = JsonConvert.DeserializeObject<TResp>(webRequest.ReturnValue);
		}
		catch (Exception exp)
		{
			// A reply that does not deserialize into TResp is reported the same way as a failed
			// transfer.
			Debug.LogError(exp.Message + " " + exp.StackTrace);
			result = new TResp();
			result.Success = false;
		}
		responseCallback(result);
	}
}
