using UnityEngine;

public class MobileAppTracking : MonoBehaviour
{
	/// <summary>
	/// Init must run before MeasureSession reports this app open.
	/// </summary>
	private void Start()
	{
		// 3rd party interface for MAT Unity
		MATBinding.Init("YOUR_MAT_ADVERTISER_ID", "YOUR_MAT_CONVERSION_KEY");
	
		// start "app open" tracking
		MATBinding.MeasureSession();
	}
}
