namespace TelraTia.BelnoTra.Styles
{
	/// <summary>
	/// A component styled by the plain BUIStyleResource.
	/// </summary>
	public interface IBUIStylable : IBUIStylable<BUIStyleResource>
	{
	} // End of Interface .::. IBUIStylable
}
