// Stand-in for the Unity engine: Application and RuntimePlatform.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public static class Application
    {
        private static string s_PersistentDataPath;

        // The fragment is the Android build, so Android is the default; the host may change it.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static bool isPlaying { get { return true; } }

        public static bool isEditor { get { return false; } }

        public static string version { get; set; } = "1.0";

        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        // Default: $UNITY_PERSISTENT_DATA_PATH, else a folder under the user's local app data.
        public static string persistentDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(s_PersistentDataPath))
                    s_PersistentDataPath = DefaultPersistentDataPath();
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        // Stand-in only: the last URL passed to OpenURL (nothing is opened).
        public static string LastOpenedURL { get; set; }

        public static void OpenURL(string url)
        {
            LastOpenedURL = url;
        }

        private static string DefaultPersistentDataPath()
        {
            string fromEnv = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
            if (!string.IsNullOrEmpty(fromEnv))
                return fromEnv;

            string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (string.IsNullOrEmpty(root))
                root = Path.GetTempPath();
            return Path.Combine(root, "UnityStandIn", "Game");
        }
    }
}
