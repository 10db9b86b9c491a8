/*
 * Sets its game object active or inactive on wake from enableOnAndroid.
 */
using UnityEngine;

public class MobileEnabler : MonoBehaviour
{
	public bool enableOnIOS;
	public bool enableOnAndroid;
	public bool enableMacAppStore;

	void Awake()
	{
		gameObject.SetActive(enableOnAndroid);
	}
}
