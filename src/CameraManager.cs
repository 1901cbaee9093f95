/*
 * Keeps one lazily created manager that spawns the main and GUI cameras from prefabs and hands
 * cameras out by name. Reading Instance calls Init, which builds a new GameObject and adds this
 * component; Unity runs Awake during AddComponent, so m_Instance is set before Instance returns.
 * Awake instantiates both prefabs and registers them as "MainCamera" and "GUICamera". Other code
 * adds or drops cameras with RegisterCamera and UnregisterCamera and reads them through the string
 * indexer. OnDestroy clears the static reference, so the next Instance read builds a fresh
 * manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraManager : MonoBehaviour 
{
    private static CameraManager m_Instance = null;
    public static CameraManager Instance
    {
        get
        {
            // On first access this creates the manager, so callers never need to set it up by
            // hand.
            CameraManager.Init();
            return m_Instance;
        }
    }
    /// <summary>
    /// Lets teardown code test for a manager without Instance creating a new one.
    /// </summary>
    public static bool IsInstanceNull
    {
        get { return m_Instance == null; }
    }

    private Camera m_MainCamera = null;
    private Dictionary<string, Camera> m_Cameras = new Dictionary<string, Camera>();
    private const string MAIN_CAMERA_PATH = "Prefabs/Cameras/MainCamera";
    private const string GUI_CAMERA_PATH = "Prefabs/Cameras/GUICamera";

    public Camera this[string key]     
    {         
        get        
        {             
            Camera cam;
            // A missing key and a registered camera that has since been destroyed both log the
            // same error, and the caller then gets null back.
            if(!m_Cameras.TryGetValue(key, out cam) || cam == null)
            {
                Debug.LogError("Camera is not registered");
            }
            return cam;         
        }
    }
    public Camera MainCamera
    {
        get { return m_MainCamera; }
    }
    public Camera GUICamera
    {
        get { return this["GUICamera"]; }
    }

	protected void Awake()
    {
        // A second manager logs a warning and returns before loading anything, so the cameras are
        // spawned only once.
        if (CameraManager.m_Instance != null)
        {
            Debug.LogWarning("CameraManager has already been initialized.");
            return;
        }
        m_Instance = this;

        // Load cameras from resources and instantiate
        GameObject mainCameraPrefab = Resources.Load(MAIN_CAMERA_PATH, typeof(GameObject)) as GameObject;
        // Keeps the prefab's world x and y but its local z, then applies them as the new
        // instance's local position.
        Vector3 prefabPosition = new Vector3(mainCameraPrefab.transform.position.x, mainCameraPrefab.transform.position.y, mainCameraPrefab.transform.localPosition.z);
        GameObject mainCameraInstance = Object.Instantiate(mainCameraPrefab);
        m_MainCamera = mainCameraInstance.gameObject.GetComponent<Camera>();
        m_MainCamera.transform.localPosition = prefabPosition;
        m_Cameras.Add("MainCamera", m_MainCamera);

        Object.DontDestroyOnLoad(m_MainCamera);

        GameObject GUICameraPrefab = Resources.Load(GUI_CAMERA_PATH, typeof(GameObject)) as GameObject;
        prefabPosition = new Vector3(GUICameraPrefab.transform.position.x, GUICameraPrefab.transform.position.y, GUICameraPrefab.transform.localPosition.z);
        GameObject GUICameraInstance = Object.Instantiate(GUICameraPrefab);
        Camera GUICamera = GUICameraInstance.gameObject.GetComponent<Camera>();
        GUICamera.transform.localPosition = prefabPosition;
        m_Cameras.Add("GUICamera", GUICamera);

        Object.DontDestroyOnLoad(GUICamera);
    }

	protected void OnDestroy()        
    {         
        m_Instance = null;
    }

    public static void Init()
    {
        if (m_Instance == null)
        {
            GameObject GameObj = new GameObject("CameraManager");
            GameObj.AddComponent<CameraManager>();
            DontDestroyOnLoad(GameObj);
        }
    }

    public void RegisterCamera(string cameraName, Camera cam)
    {
        // A duplicate name is rejected with an error, and the camera registered first stays in
        // place.
        if (m_Cameras.ContainsKey(cameraName))
        {
            Debug.LogError("Camera with this name already exists!");
            return;
        }
        m_Cameras.Add(cameraName, cam);
    }

    public void UnregisterCamera(string cameraName)
    {
        // Removing a name that is not present only logs a warning.
        if (!m_Cameras.ContainsKey(cameraName))
        {
            Debug.LogWarning("Camera already removed!");
            return;
        }
        m_Cameras.Remove(cameraName);
    }
}
