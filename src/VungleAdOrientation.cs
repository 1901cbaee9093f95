/// <summary>
/// Two ad orientation choices, where AutoRotate is 0 and therefore the default and MatchVideo is 1.
/// </summary>
public enum VungleAdOrientation
{
	AutoRotate,
	MatchVideo
}
