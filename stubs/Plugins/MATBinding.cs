// Stand-in for the MobileAppTracking plugin's MATBinding: keeps the ids it was given and counts measured sessions.
// Host side: AdvertiserId, ConversionKey, SessionCount.
public static class MATBinding
{
	public static string AdvertiserId { get; internal set; }
	public static string ConversionKey { get; internal set; }
	public static int SessionCount { get; internal set; }

	public static void Init(string advertiserId, string conversionKey)
	{
		AdvertiserId = advertiserId;
		ConversionKey = conversionKey;
	}

	public static void MeasureSession()
	{
		SessionCount++;
	}
}
