/// <summary>
/// The game's Chartboost wrapper. Remote Chartboost settings are keyed by the platform entry the
/// game reads (the GooglePlay entry, see CBConfigExtensions), as in
/// "GooglePlay.Locations.&lt;name&gt;.PaidFrequency".
/// </summary>
public static class CBWrapper
{
	public const string PLATFORM_NAME = "GooglePlay";
}
