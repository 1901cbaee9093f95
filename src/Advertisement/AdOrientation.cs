using UnityEngine;

namespace Advertisement
{
	// Which UI orientation(s) the ad will be displayed in.
	public enum AdOrientation
	{
		/// <summary>
		/// ANY is the first member, so it is the default value of an uninitialized AdOrientation.
		/// </summary>
		ANY,
		PORTRAIT,
		LANDSCAPE
	}
}
