/// <summary>
/// Gender values numbered from -1, so Male is 0 and Female is 1.
/// </summary>
public enum VungleGender
{
	None = -1,
	Male,
	Female
}
