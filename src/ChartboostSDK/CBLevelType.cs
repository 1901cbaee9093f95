/*
 * Declares two enums; level types count from 1, so 0 names none.
 */
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBLevelType 
	{		
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL
	}
	
	public enum CBStatusBarBehavior 
	{
		Ignore,
		RespectButtons,
		Respect
	}
}
