/// <summary>
/// Mirrors the UIUserNotificationActivationMode C enumeration defined in
/// Xcode's UIKit framework, in UIApplication.h
/// </summary>
public enum UIUserNotificationActivationMode
{
	/// <summary>
	/// Values must equal the UIKit constants in UIApplication.h, so renumbering any member breaks
	/// the mirroring.
	/// </summary>
	UIUserNotificationActivationModeForeground = 0x0,
	UIUserNotificationActivationModeBackground = 0x1,
}

/// <summary>
/// Mirrors the UIUserNotificationActionBehavior C enumeration defined in
/// Xcode's UIKit framework, in UIApplication.h
/// </summary>
public enum UIUserNotificationActionBehavior
{
	UIUserNotificationActionBehaviorDefault = 0x0,
	UIUserNotificationActionBehaviorTextInput = 1,
}

///<summary>
/// Mirrors the UIUserNotificationActionContext C enumeration defined in Xcode's UIKit framework, in UIApplication.h
/// </summary>
public enum UIUserNotificationActionContext
{
	/// <summary>
	/// The explicit numbers keep each member matched to its UIKit counterpart even if members get
	/// reordered.
	/// </summary>
	UIUserNotificationActionContextDefault = 0,
	UIUserNotificationActionContextMinimal = 1,
}
