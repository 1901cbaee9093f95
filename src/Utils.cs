using TelraTia.JsonUtilities;
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public sealed class Utils
{
    public Utils() { }

    private const string DEBUG_TAG = "NativeUtilities";
    private const string NATIVE_POPUP_BUTTON_NAME_SEPARATOR = "__-__";

    private static AndroidJavaClass m_UtilsJavaClass = null;
    /// <summary>
    /// The Java class handle is created lazily on first use and then kept for the life of the
    /// process. Every Java-backed method here goes through it.
    /// </summary>
    private static AndroidJavaClass UtilsJavaClass
    {
        get
        {
            if (m_UtilsJavaClass == null)
            {
                m_UtilsJavaClass = new AndroidJavaClass("com.NativeUtilities.Utils.Utils");
            }

            return m_UtilsJavaClass;
        }
    }

    #region Version Data

    public static string GetVersionLabelString()
    {
        string versionInfo = "dev";

        // The "dev" default is always overwritten. The label is the version name and the version
        // code joined by one space, for example "1.2.0 45".
        versionInfo = GetNativeApplicationVersion() + " " + GetVersionCode(); 

        return versionInfo;
    }

    public static string GetNativeApplicationName()
    {
        string applicationName = string.Empty;

        applicationName = UtilsJavaClass.CallStatic<string>("GetApplicationName");
        
        return applicationName;
    }

    public static string GetNativeApplicationVersion()
    {
        string applicationVersion = "dev";

        applicationVersion = UtilsJavaClass.CallStatic<string>("GetApplicationVersion");

        return applicationVersion;
    }

    public static string GetVersionCode()
    {
        string applicationVersionCode = "dev";

        applicationVersionCode = UtilsJavaClass.CallStatic<string>("GetApplicationVersionCode");

        return applicationVersionCode;
    }

    public static string GetNativeApplicationShortVersion()
    {
        string applicationShortVersion = "dev";

        // This calls the same Java method as GetNativeApplicationVersion, so both return the same
        // string.
        applicationShortVersion = UtilsJavaClass.CallStatic<string>("GetApplicationVersion");

        return applicationShortVersion;
    }

    #endregion

    public static string GetDeviceName()
    {
        string deviceName = string.Empty;

        deviceName = UtilsJavaClass.CallStatic<string>("GetDeviceName");

        return deviceName;
    }

    public static eCameraAvailability GetDeviceCameraAvailability()
    {
        // The int from Java is cast straight to the enum. A value with no matching member still
        // casts without error.
        return (eCameraAvailability)UtilsJavaClass.CallStatic<int>("GetDeviceCameraAvailability");
    }

    public static bool IsPrimaryCameraAvailable()
    {
        return UtilsJavaClass.CallStatic<bool>("CheckIfPrimaryCameraAvailable");
    }

    public static int GetAndroidAPILevel()
    {
        int androidAPILevel = -1;

        androidAPILevel = UtilsJavaClass.CallStatic<int>("GetDeviceAPILevel");

        return androidAPILevel;
    }

    public static string GetNativeSystemVersion()
    {
        string systemVersion = "dev";

        systemVersion = UtilsJavaClass.CallStatic<string>("GetDeviceAPICodename");

        return systemVersion;
    }

    public static void ShowSpinner(bool show, bool useOverlay = false, string callbackObjectName = null)
    {
        // Touches are blocked while the spinner shows and turned back on when it is hidden. Every
        // ShowSpinner(true) needs a matching ShowSpinner(false), or input stays off.
        SingletonComponent<TouchManager>.Instance.IsHandlingTouches = (!show);

        UtilsJavaClass.CallStatic("ShowSpinner", show, useOverlay, callbackObjectName);
    }

    public static void ShowNativePopup(string title, string message, string cancelButtonTitle, string[] otherButtonTitles = null, GameObject nativePopupDelegate = null)
    {
        bool didError = false;
        string otherButtonString = string.Empty;

        // A missing cancel button or a popup with neither a title nor a message is only logged.
        // Nothing is shown and the caller gets no error back.
        if (string.IsNullOrEmpty(cancelButtonTitle))
        {
            Debug.LogError("Utils: A Native Popup must have a cancel button.");
            didError = true;
        }
        else if (string.IsNullOrEmpty(title) && string.IsNullOrEmpty(message))
        {
            Debug.LogError("Utils: A Native Popup must have a title or a message.");
            didError = true;
        }
        else
        {
            // these can be empty string, but not null
            if (title == null)
            {
                title = string.Empty;
            }

            if (message == null)
            {
                message = string.Empty;
            }

            if (otherButtonTitles != null)
            {
                // more than one button must be displayed
                for (int i = 0; i < otherButtonTitles.Length; ++i)
                {

                    // don't add empty buttons
                    if (!(string.IsNullOrEmpty(otherButtonTitles[i])))
                    {
                        // if this isn't the first other button, we need to be able to parse this new button from the button manifest
                        if (!string.IsNullOrEmpty(otherButtonString))
                        {
                            // The separator is also passed to Java so the string can be split
                            // again. A title that itself contains "__-__" would be split into two
                            // buttons.
                            otherButtonString += NATIVE_POPUP_BUTTON_NAME_SEPARATOR;
                        }

                        otherButtonString += otherButtonTitles[i];
                    }
                }
            }

        }

        if (!didError)
        {
            string nativePopupDelegateName = string.Empty;

            // The delegate name is sent only when the object carries an INativePopupListener.
            // Otherwise the popup is shown with no callback target.
            if (nativePopupDelegate != null)
            {
                INativePopupListener nativePopupDelegateScript = nativePopupDelegate.GetComponent(typeof(INativePopupListener)) as INativePopupListener;

                if (nativePopupDelegateScript != null)
                {
                    nativePopupDelegateName = nativePopupDelegate.name;
                }
            }

            // A new Java class handle is made on every call and disposed after it. It is not
            // cached the way UtilsJavaClass is.
            AndroidJavaClass nativePopupClass = new AndroidJavaClass("com.NativeUtilities.NativePopup.NativePopup");
            nativePopupClass.CallStatic("ShowPopup", title, message, cancelButtonTitle, otherButtonString, NATIVE_POPUP_BUTTON_NAME_SEPARATOR, nativePopupDelegateName);
            nativePopupClass.Dispose();
        }
    }

    public static void ShowCustomPopup(eCustomPopupAlignment alignment = eCustomPopupAlignment.BOTTOM_LEFT, string message = "Message", GameObject nativePopupDelegate = null)
    {
        // Android Does Not Have an equivalent, but this function must be implemented
    }

    public static void OpenUrl(string url)
    {
        //android works just fine with the unity url handler
        if(!string.IsNullOrEmpty(url)) 
            Application.OpenURL(url);
    }

    public static bool IsAppInstalled(string urlScheme)
    {
        bool isAppInstalled = false;
        // An empty or null scheme returns false without calling Java.
        if (!string.IsNullOrEmpty(urlScheme))
        {
            isAppInstalled = UtilsJavaClass.CallStatic<bool>("IsAppInstalled", urlScheme);
        }

        return isAppInstalled;
    }

    public static void RegisterSafariRestrictedHandlerObject(string objectName)
    {
        //no android equivalent
    }

    public static bool IsDeviceVolumeOff()
    {
        // This is an exact float comparison. It is valid only because GetDeviceVolume always
        // converts from an int.
        return (GetDeviceVolume() == 0f);
    }

    public static bool DeviceHasMicrophone()
    {
        bool hasMicrophone = false;

        hasMicrophone = UtilsJavaClass.CallStatic<bool>("DeviceHasMicrophone");

        return hasMicrophone;
    }

    /// <summary>
    /// Gets the device volume from the java side
    /// </summary>
    /// <returns>The current device volume</returns>
    public static float GetDeviceVolume()
    {
        float deviceVolume = 0f;

        // The Java side returns an integer level, not a fraction, so the float only ever holds
        // whole numbers. Zero is what IsDeviceVolumeOff tests for.
        deviceVolume = UtilsJavaClass.CallStatic<int>("GetDeviceVolume");

        return deviceVolume;
    }

    public static void OpenStore(string appId, string url)
    {
        // When either the app id or the url is empty, the call does nothing.
        if (!string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(url))
        {
            UtilsJavaClass.CallStatic("OpenStore", appId, url);
        }
    }

    public static string MoveFileFromApkToDisk(string fileName, string filePath, string destinationAbsolutePath)
    {
        string resultPath = string.Empty;

        resultPath = UtilsJavaClass.CallStatic<string>("MoveFileFromApkToDisk", fileName, filePath, destinationAbsolutePath);

        return resultPath;
    }

    public static string MoveFileFromObbToDisk(string fileName, string filePath, string destinationAbsolutePath)
    {
        string resultPath = string.Empty;

        resultPath = UtilsJavaClass.CallStatic<string>("MoveFileFromObbToDisk", fileName, filePath, destinationAbsolutePath);

        return resultPath;
    }

    public static void HideSystemUI()
    {
        UtilsJavaClass.CallStatic("HideSystemUI");
    }

    public static void DisableIdleTimer(bool disable = true)
    {
        // Since Android does not respond to the concept of an idle timer, we do not require this Method here any longer
    }

    /// <summary>
    /// Convenience function for integer types where the precision of the device value is not needed.
    /// </summary>
    /// <returns>The free space on the device in megabytes.</returns>
    public static int GetDeviceFreeSpace()
    {
        // Convert.ToInt32 rounds to the nearest whole megabyte instead of truncating, so 1023.6 MB
        // reports as 1024.
        return Convert.ToInt32(Utils.GetPreciseDeviceFreeSpace());
    }


    /// <summary>
    /// Gets the free space of the device in megabytes - Call ONLY when needed.
    /// </summary>
    /// <returns>The Space on disk available for use (calculated as 1024 ^ 2 bytes per megabyte)</returns>
    public static double GetPreciseDeviceFreeSpace()
    {
        double deviceFreeSpace = 0;
        // original value is in bytes.  Convert to megabytes.
        deviceFreeSpace = UtilsJavaClass.CallStatic<float>("GetDeviceFreeSpace") / 1024f / 1024f;
        
        return deviceFreeSpace;
    }

    public static double ConvertBytesToMegabytes(long bytes)
    {
        // Dividing by 1024f keeps the sum in double because the left side is already a double. For
        // example, 5242880 bytes gives 5.0.
        return (double)bytes / 1024f / 1024f;
    }

    public static void GetGoogleAdvertisingID(string gameObjectName, string callbackMethodName)
    {
        UtilsJavaClass.CallStatic("GetAndroidAdvertisingID", gameObjectName, callbackMethodName);
    }

    public static bool CreateLocalFile(string filePath, string fileName, string text)
    {
        bool success = false;

        success = UtilsJavaClass.CallStatic<bool>("CreateLocalFile", filePath, fileName, text);

        // Java returns false when the write failed. The full path is logged and the failure is
        // returned to the caller.
        if (!success)
        {
            string fullName = Path.Combine(filePath, fileName);

            Debudge.LogErrorFormat(DEBUG_TAG, "Failed to create file (\"{0}\"). Check WRITE_EXTERNAL_STORAGE permission!", fullName);
        }

        return success;
    }

    /// <summary>
    /// Only useful for small amounts of text
    /// </summary>
    public static string RetrieveLocalFile(string filePath, string fileName)
    {
        string fileContents = string.Empty;

        fileContents = UtilsJavaClass.CallStatic<string>("RetrieveLocalFile", filePath, fileName);

        return fileContents;
    }

    public static string GetUserCountry()
    {
        string country = string.Empty;

        country = UtilsJavaClass.CallStatic<string>("getUserCountry");

        return country;
    }

    public static void TriggerAndroidBackButton()
    {
        UtilsJavaClass.CallStatic("TriggerAndroidBackButton");
    }

    public static bool IsYouTubeAppOnDevice()
    {
        bool isYouTubeAppOnDevice = true;

        isYouTubeAppOnDevice = UtilsJavaClass.CallStatic<bool>("IsYouTubeAppOnDevice");

        return isYouTubeAppOnDevice;
    }

    public static void OpenSettings()
    {
        UtilsJavaClass.CallStatic("OpenSettings");
    }

    public static long GetDeviceUptime()
    {
        // Seconds since the system started, from the monotonic tick count, so clock changes do
        // not move it.
        return Environment.TickCount64 / 1000;
    }

    public static string PersistentDataPath()
    {
        return UtilsJavaClass.CallStatic<string>("PersistentDataPath");
    }

    // Logging is already sufficient on Android, we can assume that the log tag is just for the nativePopup on iOS.
    public static void SendLogsToConsole(string tag, string message)
    {
    }

    public static void RequestReview()
    {
        Debug.Log("RequestReview is only supported on iOS");
    }

    public static void SetApplicationIconBadgeNumber(int badgeNumber)
    {
        Debug.Log("SetApplicationBadgeNumber is only supported on iOS");
    }

    public static void RequestSearchAdAttributionDetails()
    {
        Debug.Log("RequestSearchAdAttributionDetails only Available on iOS");
    }

    //DEVICE SAFE AREA METHODS

    /// <summary>
    /// Device safe area inset left.
    /// </summary>
    /// <returns>The safe area inset left.</returns>
    public static float GetSafeAreaInsetLeft()
    {
        // These always return zero here, so SafeAreaSize equals the full screen size and the X and
        // Y insets are zero.
        return 0.0f;
    }

    /// <summary>
    /// Device safe area inset right.
    /// </summary>
    /// <returns>The safe area inset right.</returns>
    public static float GetSafeAreaInsetRight()
    {
        return 0.0f;
    }

    /// <summary>
    /// Device safe area inset top.
    /// </summary>
    /// <returns>The safe area inset top.</returns>
    public static float GetSafeAreaInsetTop()
    {
        return 0.0f;
    }

    /// <summary>
    /// Device safe area inset bottom.
    /// </summary>
    /// <returns>The safe area inset bottom.</returns>
    public static float GetSafeAreaInsetBottom()
    {
        return 0.0f;
    }

    public static float GetSafeAreaInsetX()
    {
        return Mathf.Max(GetSafeAreaInsetLeft(), GetSafeAreaInsetRight());
    }

    public static float GetSafeAreaInsetY()
    {
        return Mathf.Max(GetSafeAreaInsetTop(), GetSafeAreaInsetBottom());
    }


    public static Vector2 SafeAreaSize()
    {
        int width = Screen.width;
        int height = Screen.height;

        float insetLeft = Utils.GetSafeAreaInsetLeft();
        float insetRight = Utils.GetSafeAreaInsetRight();
        float insetTop = Utils.GetSafeAreaInsetTop();
        float insetBottom = Utils.GetSafeAreaInsetBottom();

        // The insets are subtracted from the screen pixels. For example, a 1920x1080 screen with
        // 44 left, 44 right and 21 bottom gives 1832x1059.
        return new Vector2(width - insetLeft - insetRight, height - insetTop - insetBottom);
    }

    /// <summary>
    /// These constants are not read anywhere.
    /// </summary>
    const float IPHONEX_ASPECT_RATIO = 2.1f;

    const float IPHONEX_LANDCAPE_INSET_LEFT = 44f;
    const float IPHONEX_LANDCAPE_INSET_RIGHT = 44f;
    const float IPHONEX_LANDCAPE_INSET_BOTTOM = 21f;
    const float IPHONEX_LANDCAPE_INSET_TOP = 0f;



    /// <summary>
    /// Determines if a file is included in the StreamingAssets directory.
    /// </summary>
    /// <param name="filename">Name of the file</param>
    /// <param name="addPrefix">Disable if concatenating with the StreamingAssets path</param>
    /// <returns>
    /// true, if the file exists in StreamingAssets, false otherwise.
    /// </returns>
    public static bool FileExistsInStreamingAssets(string filename, bool addPrefix = true)
    {
        // With addPrefix set, the StreamingAssets path is put in front. Pass false when the name
        // already holds that path, or the prefix will appear twice.
        string pathToFile = addPrefix ? Path.Combine(Application.streamingAssetsPath, filename) : filename;
        
        return UtilsJavaClass.CallStatic<bool>("fileExistsInStreamingAssets", pathToFile);
    }

    public static List<string> GetAndroidAssets(string path = "")
    {
        string[] result = null;
        AndroidJavaObject fileList = UtilsJavaClass.CallStatic<AndroidJavaObject>("getAssetList", path);

        // No object or a zero raw pointer means Java returned null, and then this returns null
        // rather than an empty list. Callers must check for null. The handle is disposed only on
        // the non-null path.
        if(fileList != null && fileList.GetRawObject().ToInt32() != 0)
        {
            result = AndroidJNIHelper.ConvertFromJNIArray<string[]>(fileList.GetRawObject());
            fileList.Dispose();
            fileList = null;
            return new List<string>(result);
        }

        return null;
    }
}

/// <summary>
/// This is a lazily created singleton holding two name lists, taken from the cached file and then
/// replaced by the server reply.
/// </summary>
public class ActiveItemManager 
{

    private const string ACTIVE_ITEMS_FILE_KEY = "ActiveItems";
    
    private const string ACTIVE_KEY = "ACTIVE";
    private const string INACTIVE_KEY = "INACTIVE";

    private JSONFile m_DefinitionFile;

    private List<string> m_ActiveItems = new List<string>();
    private List<string> m_InactiveItems = new List<string>();

    //Singleton Variables stuffs
    private ActiveItemManager() {}  // private constructor

    private static ActiveItemManager m_Instance = null;
    public static bool IsInstanceNull { get { return m_Instance == null; } }
    
    public static ActiveItemManager Instance
    {
        get
        {
            if (m_Instance == null) { m_Instance = new ActiveItemManager(); }

            return m_Instance;
        }
    }

    /// <summary>
    /// The finalizer clears the static field. Because m_Instance keeps the object reachable, this
    /// never runs while the instance is held.
    /// </summary>
    ~ActiveItemManager()
    {
        m_Instance = null;
    }

    public void Initialize()
    {
        // The cached file is loaded right away. The callback may run later and reload both lists
        // from fresh server data.
        m_DefinitionFile = DataServerClient.Instance.GetJSONFileForKey(ACTIVE_ITEMS_FILE_KEY, DataServerCallback);
        Load();
    }

    public bool IsInactive(string itemName)
    {
        // A name not found in either list counts as not inactive. The check is exact and
        // case-sensitive.
        return m_InactiveItems.Contains(itemName);
    }

    private void Load()
    {
        // Both lists are cleared first, so a missing key leaves that list empty instead of keeping
        // the old entries.
        m_ActiveItems.Clear();
        m_InactiveItems.Clear();

        ArrayList activeItemsArray = m_DefinitionFile.GetObjectValue(ACTIVE_KEY, null) as ArrayList;
        if (activeItemsArray != null)
        {
            m_ActiveItems.AddRange(activeItemsArray.ToList<string>());
        }

        ArrayList inactiveItemsArray = m_DefinitionFile.GetObjectValue(INACTIVE_KEY, null) as ArrayList;
        if (inactiveItemsArray != null)
        {
            m_InactiveItems.AddRange(inactiveItemsArray.ToList<string>());
        }
    }

    private void DataServerCallback(DataServerRequest r)
    {
        // An errored or empty reply keeps the current file and lists unchanged.
        if (!r.DidError && r.Data != null)
        {
            m_DefinitionFile = null;
            // A new JSONFile replaces the old one instead of being parsed into it, so a failed
            // parse cannot leave the old file half-changed.
            m_DefinitionFile = ScriptableObject.CreateInstance<JSONFile>();
            m_DefinitionFile.ParseFromString(r.Data);

            Load();
        }
    }
}

/// <summary>
/// Declares an attribute meant to add to string fields which need to be pack IDs/names
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true)]
public class PackDefinitionItemAttribute : PropertyAttribute
{

    private readonly string m_Pack;
    private readonly eAttributeType m_AttributeType;

    /// <summary>
    /// The default type is PACK_NAME. Pass VARIABLE_NAME only when the field names a variable.
    /// </summary>
    public PackDefinitionItemAttribute(string pack, eAttributeType attributeType = eAttributeType.PACK_NAME)
    {
        m_Pack = pack;
        m_AttributeType = attributeType;
    }

    public string Pack
    {
        get { return m_Pack; }
    }

    public eAttributeType AttributeType
    {
        get { return m_AttributeType; }
    }

    [Serializable]
    public enum eAttributeType
    {
        PACK_NAME     //Default
        ,
        VARIABLE_NAME
    }
}

/// <summary>
/// Declares an attribute meant to add to string fields which need to be pack IDs/names
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true)]
public class PackDefinitionPackAttribute : PropertyAttribute
{
    public PackDefinitionPackAttribute() {}
}
