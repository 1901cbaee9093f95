/*
 * When m_AddToTouchManager is set, hands this object's camera to the TouchManager singleton at
 * Start unless it is already listed, and removes it again on destroy if a manager still exists.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraSetup : MonoBehaviour
{
    public bool m_AddToTouchManager = false;

    void Start() 
	{
        if (m_AddToTouchManager)
        {
            Camera cam = GetComponent<Camera>();
            if (!SingletonComponent<TouchManager>.Instance.HasCamera(cam))
            {
                SingletonComponent<TouchManager>.Instance.AddCamera(cam);
            }
        }
	}

    void OnDestroy()
    {
        if (m_AddToTouchManager && !SingletonComponent<TouchManager>.IsInstanceNull)
        {
            SingletonComponent<TouchManager>.Instance.RemoveCamera(GetComponent<Camera>());
        }
    }
}
