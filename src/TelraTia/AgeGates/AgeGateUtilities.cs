/*
 * Looks up localized text by key, returning an empty string when the key is null or empty or no
 * localization manager instance exists.
 */
using UnityEngine;

namespace TelraTia.AgeGates
{
    public static class AgeGateUtilities
    {
        /* Get localized string for a specific key */
        public static string GetLocalizedString(string key)
        {
            string result = string.Empty;

            if(!LocalizationManager.IsInstanceNull && !string.IsNullOrEmpty(key))
            {
                result = LocalizationManager.Instance.GetLocalizedString(key);
            }

            return result;
        }
    }
}
