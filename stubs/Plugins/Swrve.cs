// Stand-in for the Swrve analytics SDK: SwrveComponent (its Instance and SDK), the SDK's Initialised
// flag and ResourceManager, and Swrve.ResourceManager.SwrveResource (a remote resource's attributes).
// No network: the SDK is not initialised and holds no user resources unless a test sets them.
using System;
using System.Collections.Generic;
using System.Globalization;
using Swrve.ResourceManager;
using UnityEngine;

public class SwrveComponent : MonoBehaviour
{
    private static SwrveComponent s_Instance;

    public SwrveSDK SDK = new SwrveSDK();

    // Found or made on first use, like the SDK's own component; a new scene starts a new one.
    public static SwrveComponent Instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = new GameObject("SwrveComponent").AddComponent<SwrveComponent>();
            return s_Instance;
        }
    }
}

public class SwrveSDK
{
    public bool Initialised;

    public SwrveResourceManager ResourceManager = new SwrveResourceManager();
}

namespace Swrve.ResourceManager
{
    public class SwrveResourceManager
    {
        // Null until the user resources are downloaded (a test sets them).
        public Dictionary<string, SwrveResource> UserResources;

        public SwrveResource GetResource(string resourceId)
        {
            if (UserResources != null && UserResources.TryGetValue(resourceId, out SwrveResource resource))
                return resource;
            return null;
        }
    }

    public class SwrveResource
    {
        // Attribute values as Swrve sends them: text.
        public Dictionary<string, string> Attributes;

        public SwrveResource(Dictionary<string, string> attributes)
        {
            Attributes = attributes;
        }

        // The attribute converted to T; the default when it is missing or does not convert.
        public T GetAttribute<T>(string attributeName, T defaultValue)
        {
            if (Attributes == null || !Attributes.TryGetValue(attributeName, out string value))
                return defaultValue;
            try
            {
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return defaultValue;
            }
        }
    }
}
