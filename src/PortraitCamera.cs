/*
 * Fits a fixed width of 768 world units across the view; for example, aspect 0.75 gives
 * orthographicSize 768 / 0.75 / 2 = 512.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class PortraitCamera : MonoBehaviour
{
	public const float CAMERA_WIDTH = 768f;
    private Camera m_Camera = null;

    void Awake()
    {
		m_Camera = GetComponent<Camera>();
        Resize();
    }

	public void Resize()
	{
		m_Camera.orthographicSize = CAMERA_WIDTH / m_Camera.aspect / 2f;

	}
}
