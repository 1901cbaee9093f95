/// <summary>
/// Use to indicate camera availablilty.
/// </summary>
public enum eCameraAvailability
{
	NONE            = 0,
	FRONT           = 1,
	BACK            = 2,
	/// <summary>
	/// BOTH is 3, which equals FRONT | BACK (1 | 2). The values work as bit flags.
	/// </summary>
	BOTH            = 3,
	
	/// <summary>
	/// 4 is a separate bit that FRONT and BACK do not share.
	/// </summary>
	UNSPECIFIED_LOCATION = 4
}
