/*
 * Moves an object away from its starting local position so a layout built for m_DefaultSize
 * spreads out to fit a GUI camera view of a different shape.
 */
using UnityEngine;

[System.Obsolete("This script should no longer be used. Use ScaleByDeviceScreenSize instead!")]
public class RepositionToResolution : MonoBehaviour 
{
    public Vector2 m_DefaultSize = new Vector2(1024, 768);
    public float m_TweakOffset = 0;
    private float m_ScreenHeight;
    private float m_ScreenWidth;

    private Vector3 m_StartPosition;

    // Use this for initialization
    void Awake() 
    {
        // Visible world height and width of the GUI camera, taken from its orthographic size and
        // aspect.
        m_ScreenHeight = CameraManager.Instance.GUICamera.orthographicSize * 2;
        m_ScreenWidth = m_ScreenHeight * CameraManager.Instance.GUICamera.aspect;
        m_StartPosition = transform.localPosition;

        Reposition();
    }
    void Reposition()
    {
        float targetAspectRatio = m_DefaultSize.x / m_ScreenWidth;
        float currentAspectRatio = m_DefaultSize.y / m_ScreenHeight;

        float scaleAxis = 1;
        Vector3 offsetVector = Vector3.zero;
        // For example, default 1024x768 on a 1366x768 view gives ratios of about 0.75 and 1.0, so
        // scaleAxis is about 1.33 and x moves outward by about a third of (start x + tweak).
        if (currentAspectRatio > targetAspectRatio)
        {
            scaleAxis = currentAspectRatio / targetAspectRatio;
            offsetVector.x = (m_StartPosition.x + m_TweakOffset) * (scaleAxis - 1);

        }
        else
        {
            scaleAxis = targetAspectRatio / currentAspectRatio;
            offsetVector.y = (m_StartPosition.y + m_TweakOffset) * (scaleAxis - 1);


        }
        // The offset is always added to m_StartPosition, so calling this again does not stack
        // offsets.
        transform.localPosition = m_StartPosition + offsetVector;
    }
}
