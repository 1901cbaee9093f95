/*
 * Names the three coordinate planes, each by its two axes.
 */
namespace TelraTia.Math
{
	public enum PlaneType
	{
		XY,
		YZ,
		XZ
	}
}
