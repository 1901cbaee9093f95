using UnityEngine.UI;

namespace TelraTia.BelnoTra
{
	/// <summary>
	/// UI image of the BelnoTra widgets.
	/// </summary>
	public class BUIImage : Image
	{
	} // End of Class .::. BUIImage
}
