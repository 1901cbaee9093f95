/*
 * Stores, as a Unity asset loaded from Resources, a snapshot of number formatting for every
 * specific culture the running runtime reports, keyed by culture name. Initialize fills the
 * snapshot by converting each culture's NumberFormat to SerializableNumberFormatInfo and adding
 * the ISO currency code of the culture's region. GetNumberFormatInfo and GetISOCurrencySymbol then
 * look up a culture by exact name, and return null when it is missing or when Initialize has never
 * filled the map.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace TelraTia.InAppPurchasing.Currency
{
    public class CurrencyFormatData : ScriptableObject
    {
        /// <summary>
        /// The asset sits inside a Resources folder and its file name matches RESOURCE_PATH, which
        /// is how Load finds an asset saved at this path.
        /// </summary>
        private const string FILE_PATH = "Assets/ExternalModules/InAppStore/Resources/CurrencyFormatData.asset";
        private const string RESOURCE_PATH = "CurrencyFormatData";

        [Serializable]
        private class CultureFormatData
        {
            [SerializeField]
            public SerializableNumberFormatInfo FormatInfo;

            [SerializeField]
            public string CultureName;

            public CultureFormatData(string cultureName, SerializableNumberFormatInfo formatInfo)
            {
                this.CultureName = cultureName;
                this.FormatInfo = formatInfo;
            }
        }

        [SerializeField]
        private CultureFormatData[] m_CultureFormatMap;

        public static string FilePath
        {
            get { return FILE_PATH; }
        }

        public static CurrencyFormatData Load()
        {
            return Resources.Load<CurrencyFormatData>(RESOURCE_PATH);
        }

        public void Initialize()
        {
            // Replaces any existing map entirely, so the stored data reflects only the cultures
            // available where Initialize runs.
            m_CultureFormatMap = CreateCultureFormatMap();
        }

        public NumberFormatInfo GetNumberFormatInfo(CultureInfo cultureInfo)
        {
            CultureFormatData data = this.GetDataForCulture(cultureInfo);
            if (data != null)
            {
                // Each call builds a new, writable NumberFormatInfo through the implicit
                // conversion, and the stored ISOCurrencySymbol is not carried into it.
                return data.FormatInfo;
            }

            return null;
        }

        public string GetISOCurrencySymbol(CultureInfo cultureInfo)
        {
            CultureFormatData data = this.GetDataForCulture(cultureInfo);
            if (data != null)
            {
                return data.FormatInfo.ISOCurrencySymbol;
            }
            return null;
        }

        private static CultureFormatData[] CreateCultureFormatMap()
        {
            var cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
            var map = new CultureFormatData[cultures.Length];
            for (int i = 0; i < cultures.Length; ++i)
            {
                var cultureInfo = cultures[i];
                var formatInfo = cultureInfo.NumberFormat;

                SerializableNumberFormatInfo serializableFormatInfo = formatInfo;
                // Sets ISOCurrencySymbol, which the conversion from NumberFormatInfo leaves unset.
                // It stays null for any culture whose name RegionInfo rejects.
                serializableFormatInfo.ISOCurrencySymbol = GetISOCurrencySymbolFromRegion(cultureInfo);


                map[i] = new CultureFormatData(cultureInfo.Name, serializableFormatInfo);
            }

            return map;
        }

        private static string GetISOCurrencySymbolFromRegion(CultureInfo cultureInfo)
        {
            string isoCurrencySymbol = null;
            if (cultureInfo != null)
            {
                try
                {
                    var regionInfo = new RegionInfo(cultureInfo.Name);
                    isoCurrencySymbol = regionInfo.ISOCurrencySymbol;
                }
                catch
                {
                    isoCurrencySymbol = null;
                }
            }

            return isoCurrencySymbol;
        }

        private CultureFormatData GetDataForCulture(CultureInfo cultureInfo)
        {
            if (m_CultureFormatMap != null)
            {
                for (int i = 0; i < m_CultureFormatMap.Length; ++i)
                {
                    CultureFormatData data = m_CultureFormatMap[i];
                    // A linear scan that compares names exactly: "en-US" matches only an entry
                    // saved as "en-US", and the first match wins.
                    if (data.CultureName == cultureInfo.Name)
                    {
                        return data;
                    }
                }
            }

            return null;
        }
    }
}
