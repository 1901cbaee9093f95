/*
 * Holds four unsigned 32-bit integers together in one value type.
 */
using System.Runtime.CompilerServices;

internal struct SwrveABCDStruct{
	/// <summary>
	/// Each field is public, can be changed, and starts at zero.
	/// </summary>
	public uint A, B, C, D;
}
