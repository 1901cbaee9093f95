using System;

namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// Delegate invoked during processing of files or directories
	/// </summary>
	public delegate void ProgressHandler(object sender, ProgressEventArgs e);
}
