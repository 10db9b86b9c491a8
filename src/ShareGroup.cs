using UnityEngine;

/// <summary>
/// The share buttons of a result screen; sharing exists on mobile builds only.
/// </summary>
public class ShareGroup : MonoBehaviour
{
	public void Setup()
	{
		gameObject.SetActive(Platform.Type == PlatformType.Mobile);
	}
}
