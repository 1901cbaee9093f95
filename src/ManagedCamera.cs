/*
 * Registers its Camera with CameraManager under m_CameraName on Awake, and unregisters it on
 * destroy if the manager instance still exists.
 */
using UnityEngine;

[RequireComponent (typeof (Camera))]
public class ManagedCamera : MonoBehaviour
{
	public string m_CameraName;

	private void Awake()
	{
		CameraManager.Instance.RegisterCamera(m_CameraName, GetComponent <Camera>());			
	}

	private void OnDestroy() 
	{
		if (!CameraManager.IsInstanceNull) 
		{
			CameraManager.Instance.UnregisterCamera(m_CameraName);
		}
	}
}
