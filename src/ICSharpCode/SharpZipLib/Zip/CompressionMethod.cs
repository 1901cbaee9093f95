namespace  ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// The kind of compression used for an entry.
	/// </summary>
	public enum CompressionMethod
	{
		Stored   = 0,
		/// <summary>
		/// Values are zip format method codes and must not be renumbered.
		/// </summary>
		Deflated = 8,
		Deflate64 = 9,
		BZip2 = 12,
		WinZipAES = 99,
	}
}
