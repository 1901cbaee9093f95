/// <summary>
/// Three bottom popup alignments, numbered 0 to 2 from left to right.
/// </summary>
public enum eCustomPopupAlignment
{
	BOTTOM_LEFT, 
	BOTTOM_CENTER, 
	BOTTOM_RIGHT // == 2
}
