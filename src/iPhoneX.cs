/*
 * Holds serialized landscape and portrait notch textures, a home guide texture, and flags for
 * showing the home button and sensor housing.
 */
using UnityEngine;

public class iPhoneX : MonoBehaviour
{
    private const int IPHONE_X_LANDSCAPE_WIDTH = 2435;
    private const int IPHONE_X_LANDSCAPE_HEIGHT = 1125;
    private const int IPHONE_X_HOME_GUIDE_HEIGHT = 41;

    [SerializeField] private Texture2D m_NotchTextureLandscape;
    [SerializeField] private Texture2D m_NotchTexturePortrait;
    [SerializeField] private Texture2D m_HomeGuide;
    [SerializeField] private bool m_ShowHomeButton = true;
    [SerializeField] private bool m_ShowSensorHousing = true;
}
