/// <summary>
/// Two loading visuals, where MAIN is 0 and therefore the enum's default.
/// </summary>
public enum eTransformersLoadingVisual
{
	MAIN,
	BRIDGE
}
