/*
 * Each time this object is enabled, it has the menu set the level marker and refreshes the child
 * UIPanel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapMarkerSelector : MonoBehaviour
{
	
	void OnEnable()
	{
		StartCoroutine(SelectMapMarker());
		UIPanel panel = transform.GetComponentInChildren<UIPanel>();
		panel.Refresh();
	}
	
	IEnumerator SelectMapMarker()
	{
		Menu.Instance.SetLevelMarker();
		yield return null;
	}
}
