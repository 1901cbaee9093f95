/*
 * Declares four button events, each passing the button that raised it.
 */
using System;

namespace TelraTia.BelnoTra
{
	public interface IBUIButton
	{
		event Action<IBUIButton> Deselected;
		event Action<IBUIButton> Pressed;
		event Action<IBUIButton> Released;
		event Action<IBUIButton> Selected;
	} // End of Interface .::. IBUIButton
}
