using CoroutineUtils;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Moves the game's main camera: shakes, zooms, and the screen edges at the widest zoom.
/// </summary>
public class MiniGameCameraHandler : SingletonComponent<MiniGameCameraHandler>
{
    public enum eCameraLimit
    {
        LEFT,
        RIGHT
    }

    #region members
    [SerializeField] protected float m_MaxZoomOutSize = 700f;

    protected Sequence m_ShakeSequence;
    protected Vector3 m_ShakeOrigin;
    #endregion

    #region properties
    protected Camera Camera
    {
        get { return CameraManager.Instance.MainCamera; }
    }
    #endregion

    #region methods
    /// <summary>
    /// Shakes the camera vibrato times, each swing weaker than the last, then puts it back.
    /// </summary>
    public void ShakeCamera(float duration, float strength = 10f, int vibrato = 10, Ease ease = Ease.OutQuad)
    {
        Transform cameraTransform = Camera.transform;
        if (m_ShakeSequence != null)
        {
            m_ShakeSequence.Kill();
            cameraTransform.position = m_ShakeOrigin;
        }

        m_ShakeOrigin = cameraTransform.position;
        float swingDuration = duration / (vibrato * 2);
        m_ShakeSequence = DOTween.Sequence();
        for (int i = 0; i < vibrato; i++)
        {
            float amount = strength * (1f - (float)i / vibrato);
            Vector3 offset = new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f);
            m_ShakeSequence.Append(cameraTransform.DOMove(m_ShakeOrigin + offset, swingDuration).SetEase(ease));
            m_ShakeSequence.Append(cameraTransform.DOMove(m_ShakeOrigin, swingDuration).SetEase(ease));
        }
        m_ShakeSequence.OnKill(
            () =>
            {
                m_ShakeSequence = null;
            });
    }

    /// <summary>
    /// Zooms to an orthographic size while moving to position, after delay seconds; animate
    /// false sets both at once.
    /// </summary>
    public void Zoom(float size, Vector3 position, float duration, bool animate, float delay)
    {
        if (delay > 0f)
        {
            CoroutineRunner.DelayedInvokation(() => Zoom(size, position, duration, animate, 0f), delay);
            return;
        }

        Camera camera = Camera;
        if (!animate || duration <= 0f)
        {
            camera.orthographicSize = size;
            camera.transform.position = position;
            return;
        }

        camera.DOOrthoSize(size, duration).SetEase(Ease.InOutQuad);
        camera.transform.DOMove(position, duration).SetEase(Ease.InOutQuad);
    }

    /// <summary>
    /// The world x of a screen edge at the widest zoom, around the camera's x or around 0.
    /// </summary>
    public float GetCameraEdgeOnMaxZoomOut(eCameraLimit limit, bool fromCameraPosition)
    {
        Camera camera = Camera;
        float halfWidth = m_MaxZoomOutSize * camera.aspect;
        float center = fromCameraPosition ? camera.transform.position.x : 0f;
        return (limit == eCameraLimit.LEFT) ? center - halfWidth : center + halfWidth;
    }
    #endregion
}
