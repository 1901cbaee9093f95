/// <summary>
/// Marks a component that receives the native popup's button callbacks, sent to its GameObject
/// by name.
/// </summary>
public interface INativePopupListener
{
}
