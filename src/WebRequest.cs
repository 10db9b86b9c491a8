/*
 * Sends a Unity WWW POST with either form fields, which always start with version=1, or a raw
 * UTF-8 body, plus optional username, password and Content-Type headers. It then decodes the
 * server's Ok:/Er: text reply into ReturnValue, Error and ErrorCode. MakeRequest is an iterator,
 * so it must be run, for example as a coroutine, before RequestComplete, Success or ReturnValue
 * mean anything.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Net;
using System.Collections.Generic;

public class WebRequest
{
	private WWWForm _form;
	private string _url;
	private string _username;
	private string _password;
	private string _rawData;

	public WebRequest (string url) : this(url, null, null)
	{
	}

	public WebRequest (string url, string username, string password)
	{
		_url = url;
		_username = username;
		_password = password;
		
		_form = new WWWForm(); 
		AddData("version", "1");
		
	}
	
	public string Error { get; set; }
	public WebRequestErrorCode ErrorCode { get; set; }
	public string ReturnValue { get; set; }
	public bool RequestComplete { get; set; }
	public string ContentType { get; set; }
	
	public void AddData (string key, string value)
	{
		_form.AddField(key, value); 
	}
	
	internal void AddRaw (string rawData)
	{
		// Once set, the raw body replaces all form fields, including version.
		_rawData = rawData;
	}
	

	public System.Collections.IEnumerator MakeRequest()
	{
		
		var headers = new Dictionary<string,string>();
		
		if (_username != null && _password != null)
		{
			headers.Add("username", _username);
			headers.Add("password", _password);
		}

		if (ContentType != null)
		{
			headers.Add("Content-Type", ContentType);
		}
		
		RequestComplete = false;

		WWW www = null;
		if (_rawData != null)
		{
			www = new WWW(_url, System.Text.Encoding.UTF8.GetBytes(_rawData), headers);
		}
		else
		{
			// encode as url parameters
			www = new WWW(_url, _form.data, headers);
		}
		
		// Suspends until the transfer ends; RequestComplete becomes true even when the request
		// failed.
		yield return www; 
		RequestComplete = true;
		
		if (www.error != null)
		{
			Error = www.error;
			yield break; // done, no response
		}
		
		string resultText = www.text;
		// Surrounding quotes are stripped only from texts longer than two characters.
		if (resultText.Length > 2)
		{
			// Remove any " prefix or postfix from the response to clean it up
			if (resultText[0] == '\"')
			{
				resultText = resultText.Remove(0, 1);
			}
			if (resultText[resultText.Length -1] == '\"')
			{
				resultText = resultText.Remove(resultText.Length - 1, 1);
			}
		}
		
		// The response is prefixed with Ok: or Er:
		const string successPrefix = "Ok:";
		const string errorPrefix = "Er:";
		// Taking at most three characters keeps short replies from throwing; an empty reply gives
		// an empty prefix and UnknownError.
		string returnedPrefix = resultText.Substring(0, Math.Min(resultText.Length, successPrefix.Length));
		if (returnedPrefix != successPrefix)
		{
			if (returnedPrefix != errorPrefix)
			{
				// unknown error prefix
				ErrorCode = WebRequestErrorCode.UnknownError;
				yield break;	
			}
			
			// parse error code
			string errorCode = resultText.Substring (errorPrefix.Length, 1);
			switch (errorCode)
			{
				case "1":
					ErrorCode = WebRequestErrorCode.Unauthorized;
				break;
				default:
					ErrorCode = WebRequestErrorCode.UnknownError;
				break;
			}
			Error = errorCode;
			yield break; 		
		}
		// For example, Ok:42 leaves ReturnValue as 42.
		ReturnValue = resultText.Substring(successPrefix.Length, resultText.Length - successPrefix.Length);
	}
	
	
	public bool Success 
	{
		get 
		{
			// Success requires no transport error text and ErrorCode still at None.
			return RequestComplete && string.IsNullOrEmpty(Error) && ErrorCode == WebRequestErrorCode.None;
		}
	}
}
