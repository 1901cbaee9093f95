using System;
using UnityEngine;

namespace TelraTia.MoreApps
{
	public enum eDownloadResult
	{
		/// <summary>
		/// NONE is the default, before any result is known.
		/// </summary>
		NONE,
		SUCCESS,
		ERROR
	} // End of Enum .::. eDownloadResult
}
