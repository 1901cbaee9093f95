using UnityEngine;

[System.Obsolete("This script should no longer be used. Use ScaleByDeviceScreenSize instead!")]
public class ResizeCamera : MonoBehaviour
{
    /// <summary>
    /// Heights in units for 4:3 screens: DEFAULT_LANDSCAPE for landscape and DEFAULT_PORTRAIT for
    /// portrait.
    /// </summary>
    static float DEFAULT_LANDSCAPE = 768;
    static float DEFAULT_PORTRAIT = 1024;
    static float MAX_HEIGHT = 768;
    static float MAX_WIDTH = 1152;
    static float MIN_HEIGHT = 640;
    static float MIN_WIDTH = 960;

    private Camera m_Camera;
    private float m_ScreenHeight;
    private float m_ScreenWidth;
    private float m_TargetSize;
    private float m_InitialCameraAspect = 1.0f, m_InitialCameraSize = 1.0f;
    private bool m_InitialCameraIsOrthographic;

    [SerializeField]
    private bool m_IsActive = true;
    public bool IsActive
    {
        get
        {
            return m_IsActive;
        }

        set
        {
            m_IsActive = value;
            // Turning the component on works out the size again. Turning it off puts back the
            // camera's saved starting values.
            if(m_IsActive)
            {
                Resize();
            }
            else
            {
                Reset();
            }
        }
    }

    void Awake()
    {
        m_Camera = gameObject.GetComponent<Camera>();
        if (m_Camera != null)
        {
            // The camera's starting values are saved before Resize forces it to be orthographic,
            // so Reset can put them back later.
            SetOrthographicCamera(m_Camera.orthographic, m_Camera.aspect, m_Camera.orthographicSize);
            if(m_IsActive)
            {
                Resize();
            }
        }
        else
        {
            Debug.Log("gameObject must have a camera compomnent!");
        }
    }

    public void SetOrthographicCamera(bool isOthographic, float aspect, float orthographicSize)
    {
        m_InitialCameraAspect = aspect;
        m_InitialCameraSize = orthographicSize;
        m_InitialCameraIsOrthographic = isOthographic;

        Reset();
    }

    private void Resize()
    {
        // Resize always switches the camera to orthographic. Only Reset puts back the saved
        // projection mode.
        m_Camera.orthographic = true;
        // current screen resolution
        m_ScreenWidth = Screen.width;
        m_ScreenHeight = Screen.height;
        
        // The aspect ratio saved at setup is used, not the camera's current aspect. After the
        // screen size changes, SetOrthographicCamera must be called again.
        float cameraAspect = m_InitialCameraAspect;
        float minimumPossibleHeight = MIN_HEIGHT;
        float maximumPossibleWidth = MAX_WIDTH;
        float maximumPossibleHeight = MAX_HEIGHT;
        float miniumPossibleWidth = MIN_WIDTH;
        float defaultHeight = DEFAULT_LANDSCAPE;

        float currentScreenHeight = m_ScreenHeight;
        bool isPortrait = m_ScreenHeight > m_ScreenWidth; // is the screen orientation portrait?
        // if portrait, need to swap stuff
        if (isPortrait)
        {
            minimumPossibleHeight = MIN_WIDTH;
            maximumPossibleWidth = MAX_HEIGHT;
            maximumPossibleHeight = MAX_WIDTH;
            miniumPossibleWidth = MIN_HEIGHT;
            defaultHeight = DEFAULT_PORTRAIT;
        }
        
        // forcing camera and screen aspect ratio to be 1024x768, 1152x864, 640x480 are aspect ratio of 1.33
        if ((cameraAspect >= 1.3f && cameraAspect < 1.34f) || cameraAspect == 0.75f)
        {
            m_TargetSize = defaultHeight;
        }
        // else, we have to further calculate the actual camera aspect
        else
        {
            // if current height is smaller than maximum possible height
            if (currentScreenHeight <= maximumPossibleHeight)
            {
                // if the current height is smaller than the minimum height
                if (currentScreenHeight <= minimumPossibleHeight)
                {
                    // then use minimum height
                    m_TargetSize = minimumPossibleHeight;
                }
                // else, keep current height
                else
                {
                    m_TargetSize = m_ScreenHeight;
                }

                // if current aspect is greater than the maximum aspect possible
                if (m_TargetSize * cameraAspect > maximumPossibleWidth)
                {
                    // then use maximum width instead
                    m_TargetSize = maximumPossibleWidth / cameraAspect;
                }

                // if current aspect is smaller than the minimum aspect possible
                if (m_TargetSize * cameraAspect < miniumPossibleWidth)
                {
                    // then use minimum width instead
                    m_TargetSize = miniumPossibleWidth / cameraAspect;
                }
            }
            // else, current height is greater than maximum height, use maximum height instead
            else
            {
                // On tall screens only the maximum width cap is applied. The minimum width is not
                // checked here.
                m_TargetSize = maximumPossibleHeight;

                // if current aspect is greater than the maximum aspect possible
                if (m_TargetSize * cameraAspect > maximumPossibleWidth)
                {
                    // then use maximum width instead
                    m_TargetSize = maximumPossibleWidth / cameraAspect;
                }
            }
        }

        // orthographicSize is half the visible height, so the target height is halved.
        m_Camera.orthographicSize = m_TargetSize * 0.5f;

    }

    private void Reset()
    {
        if(m_Camera != null)
        {
            m_Camera.orthographicSize = m_InitialCameraSize;
            m_Camera.orthographic = m_InitialCameraIsOrthographic;
        }
    }
}
