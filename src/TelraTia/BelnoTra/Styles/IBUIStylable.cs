using UnityEngine;

namespace TelraTia.BelnoTra.Styles
{
	public interface IBUIStylable<T> where T : BUIStyleResource
	{		
		/// <summary>
		/// Write-only: implementers apply the style when it is assigned.
		/// </summary>
		T Style
		{
			set;
		}
	} // End of Interface .::. IBUIStylable
}
