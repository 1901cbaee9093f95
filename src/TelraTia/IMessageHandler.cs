namespace TelraTia
{
	public interface IMessageHandler
	{
		/// <summary>
		/// Returns whether the message was handled; param may carry any type.
		/// </summary>
		bool HandleMessage(int msg, object param);
	} // End of Interface .::. IMessageHandler
}
