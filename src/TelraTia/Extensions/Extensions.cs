// The extension methods (Transform.Reset, string.EnumToAssetName, Action.SafeInvoke) are declared
// in the global namespace, where every caller reaches them; this namespace is the one
// SequencePoolController imports for them.
namespace TelraTia.Extensions
{
}
