public enum PlatformType
{
	Mobile,
	Steam,
	MacAppStore
}

/// <summary>
/// The platform this build is for; a mobile build with hard and soft currency unless set otherwise.
/// </summary>
public static class Platform
{
	public static PlatformType Type { get; set; }

	public static bool SingleCurrency { get; set; }
}
