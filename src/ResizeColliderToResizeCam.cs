/*
 * Resizes a BoxCollider once, on Awake, to fit the GUI camera's visible area relative to a
 * reference size. Without an anchor the extents scale by the width and height ratios according to
 * m_ScaleType. With an anchor, one axis grows or shrinks by a quarter of the size difference and
 * the center shifts so that the anchored edge stays in place.
 */
using UnityEngine;

public class ResizeColliderToResizeCam : MonoBehaviour
{
    public enum eScaleType
    {
        ALL,
        WIDTH_ONLY,
        HEIGHT_ONLY
    }

    public enum eAnchorPos
    {
        NONE,
        LEFT,
        RIGHT,
        BOTTOM,
        TOP
    }

    public Vector2 m_DefaultSize = new Vector2(1024, 768);
    public eAnchorPos m_Anchor;
    public eScaleType m_ScaleType;

    public BoxCollider m_BoxCollider;

    private Vector3 m_StartExtents;
    private float m_ScreenHeight;
    private float m_ScreenWidth;

    void Awake()
    {
        // Full visible height and width of the orthographic GUI camera in world units, which
        // m_DefaultSize is compared against.
        m_ScreenHeight = CameraManager.Instance.GUICamera.orthographicSize * 2.0f;
        m_ScreenWidth = m_ScreenHeight * CameraManager.Instance.GUICamera.aspect;
        if (m_BoxCollider == null)
        {
            m_BoxCollider = GetComponent<Collider>() as BoxCollider;
            if (m_BoxCollider == null)
            {
                Debug.LogError("No BoxCollider on gameObject!");
                return;
            }
        }
        // Half-size captured before any resizing; it is the base for both the new size and the
        // center shift.
        m_StartExtents = m_BoxCollider.size/2;
        Resize();
    }

    void Resize()
    {
        float targetHeight = m_ScreenHeight;
        float targetWidth = m_ScreenWidth;

        // x scales by the width ratio and y by the height ratio. Example: a target width of 2048
        // against a default of 1024 gives x scaled by 2.
        float scaleWidth = targetWidth / m_DefaultSize.x;
        float scaleHeight = targetHeight / m_DefaultSize.y;

        Vector3 newExtents = m_StartExtents;

        if (m_Anchor == eAnchorPos.NONE)
        {
            switch (m_ScaleType)
            {
                case eScaleType.ALL:
                    newExtents.x *= scaleWidth;
                    newExtents.y *= scaleHeight;
                    break;
                case eScaleType.WIDTH_ONLY:
                    newExtents.x *= scaleWidth;
                    break;
                case eScaleType.HEIGHT_ONLY:
                    newExtents.y *= scaleHeight;
                    break;
            }
        }
        else
        {
            // E.g. a default width of 1024 against a target of 2048 gives diffX = -1024, so the x
            // extent grows by 256 and the size by 512; the anchored case ignores m_ScaleType.
            float diffX = m_DefaultSize.x - targetWidth;
            float diffY = m_DefaultSize.y - targetHeight;

            switch (m_Anchor)
            {
                case eAnchorPos.LEFT:
                case eAnchorPos.RIGHT:
                    newExtents.x -= (diffX	/4);
                    break;

                case eAnchorPos.BOTTOM:
                case eAnchorPos.TOP:
                    newExtents.y -= (diffY	/4);
                    break;
            }
        }

        m_BoxCollider.size = newExtents * 2;
        if (m_Anchor != eAnchorPos.NONE)
        {
            // Moving the center by the extent change keeps one edge fixed: for LEFT, center plus
            // 256 with extent plus 256 leaves the left edge at center minus extent unchanged.
            Vector3 shift = Vector3.zero;
            switch (m_Anchor)
            {
                case eAnchorPos.LEFT:
                    shift.x = newExtents.x - m_StartExtents.x;
                    break;

                case eAnchorPos.RIGHT:
                    shift.x = -(newExtents.x - m_StartExtents.x);
                    break;

                case eAnchorPos.BOTTOM:
                    shift.y = newExtents.y - m_StartExtents.y;
                    break;
                case eAnchorPos.TOP:
                    shift.y = -(newExtents.y - m_StartExtents.y);
                    break;
            }
            m_BoxCollider.center += shift;
        }
    }
}
