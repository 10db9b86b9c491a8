/*
 * Opens a hidden key-entry box after repeated clicks on the "OilDeliveryButton" layer, then sends
 * the key to the game server. On success it decrypts the response with that key and adds the
 * result as soft currency. Update counts the clicks, OnGUI draws the box while _shown is set, and
 * OnGetOilDelivery grants the reward.
 */
using UnityEngine;
using BG2.Shared;

public class OilDeliveryButton : MonoBehaviour
{
	public Camera CameraToUse;
	private string _currentString = string.Empty;
	private string _lastKey = string.Empty;
	private bool _shown = false;
	private int _showCount = 0;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (_shown)
				return;
			
			Ray camRay = CameraToUse.ScreenPointToRay(Input.mousePosition);
			int menuLayer = 1 << LayerMask.NameToLayer("OilDeliveryButton");
			if (Physics.Raycast(camRay, Mathf.Infinity, menuLayer))
			{
				// Hits must exceed 5, so the sixth hit opens the box and resets the count.
				_showCount++;
				if (_showCount > 5)
				{
					_shown = true;
					_showCount = 0;
				}
			}
		}
	}

	void OnGUI()
	{
		if (!_shown)
			return;
			
		GUILayout.BeginArea(new Rect(200,0,200,200));
		_currentString = GUILayout.TextField(_currentString);
		if (GUILayout.Button("Submit",GUILayout.Height(100)))
		{
			Submit(_currentString);
			// Kept so OnGetOilDelivery can decrypt the response with the submitted key.
			_lastKey = _currentString;
			_currentString = string.Empty;
			_shown = false;
		}
		GUILayout.EndArea();
	}

	void Submit(string key)
	{
		IGameServer server = GameServerManager.Instance.GetGameServer();
		server.GetOilDelivery( new GetOilDeliveryRequest( key ), OnGetOilDelivery );
	}

	void OnGetOilDelivery(GetOilDeliveryResponse response)
	{
		if (response == null || !response.Success)
			return;

		int reward = OilDelivery.Decrypt( response.Result, _lastKey );

		// A zero result grants nothing.
		if (reward == 0)
			return;

		if (Menu.Instance == null)
			return;

		Menu.Instance.AddSoftCurrenct( reward );
	}
}
