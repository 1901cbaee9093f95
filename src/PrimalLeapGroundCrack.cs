/*
 * Reusable ground-crack sprite. ActivateSprite shows it at a position and registers it with
 * SequenceController as a moving object. Update hides and unregisters it once it has moved past
 * the zoomed-out left camera edge plus padding. IsAvailable lets a caller pick an idle crack to
 * reuse.
 */
using UnityEngine;

public class PrimalLeapGroundCrack : MonoBehaviour
{
    private const float SCREEN_EDGE_DISSAPEAR_PADDING_X = 300.0f;
    [SerializeField]
    private LandanoSprite m_Sprite = null;
    private bool m_IsActivated = false;

    public bool IsAvailable
    {
        get
        {
            return !m_IsActivated;
        }
    }

    private void Awake()
    {
        if(!m_IsActivated)
        {
            m_Sprite.MeshRenderer.enabled = false;
        }
    }

    private void Update()
    {
        // we want to dsable it ourself when it leaves the screen this is why it's in update
        if (m_IsActivated)
        {
            float cameraOuterLeftEdge = MiniGameCameraHandler.Instance.GetCameraEdgeOnMaxZoomOut(MiniGameCameraHandler.eCameraLimit.LEFT, true);
            // Example: if the zoomed-out left edge is at x = -1000, the crack is released once its
            // x drops below -1300.
            if (transform.position.x < (cameraOuterLeftEdge - SCREEN_EDGE_DISSAPEAR_PADDING_X))
            {
                DeactivateSprite();
            }
        }
    }

    public void ActivateSprite(Vector3 position)
    {
        m_IsActivated = true;
        m_Sprite.MeshRenderer.enabled = true;
        transform.position = position;
        SequenceController.Instance.AddMovingObject(gameObject);
    }

    public void DeactivateSprite()
    {
        SequenceController.Instance.RemoveMovingObject(gameObject);
        m_Sprite.MeshRenderer.enabled = false;
        m_IsActivated = false;
    }
}
