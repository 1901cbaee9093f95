using UnityEngine;

/// <summary>
/// Moves the object out from the centre as the interface camera, resized to the screen, outgrows
/// the default size. Only changes of the camera size move it, so other moves of the object stay.
/// </summary>
public class RepositionToResizeCam : MonoBehaviour
{
    public Vector2 m_DefaultSize = new Vector2(1024, 768);
    public float m_TweakOffset = 0;
    private float m_ScreenHeight;
    private float m_ScreenWidth;

    private Vector3 m_StartPosition;
    private Vector3 m_Offset = Vector3.zero;

    void Awake()
    {
        m_StartPosition = transform.localPosition;
    }

    void LateUpdate()
    {
        // Full visible height and width of the interface camera, in world units.
        Camera guiCamera = CameraManager.Instance.GUICamera;
        float screenHeight = guiCamera.orthographicSize * 2;
        float screenWidth = screenHeight * guiCamera.aspect;

        if (screenHeight != m_ScreenHeight || screenWidth != m_ScreenWidth)
        {
            m_ScreenHeight = screenHeight;
            m_ScreenWidth = screenWidth;

            Reposition();
        }
    }

    void Reposition()
    {
        // As RepositionToResolution: the larger ratio of default size to screen size picks the
        // axis pushed out, by (scaleAxis - 1) times the start position plus the offset.
        float targetAspectRatio = m_DefaultSize.x / m_ScreenWidth;
        float currentAspectRatio = m_DefaultSize.y / m_ScreenHeight;

        Vector3 offsetVector = Vector3.zero;
        if (currentAspectRatio > targetAspectRatio)
        {
            offsetVector.x = (m_StartPosition.x + m_TweakOffset) * (currentAspectRatio / targetAspectRatio - 1);
        }
        else
        {
            offsetVector.y = (m_StartPosition.y + m_TweakOffset) * (targetAspectRatio / currentAspectRatio - 1);
        }

        // Only the change of the offset is applied.
        transform.localPosition += offsetVector - m_Offset;
        m_Offset = offsetVector;
    }
}
