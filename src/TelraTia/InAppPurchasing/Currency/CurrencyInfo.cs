/*
 * Formats a money amount for a region. The constructor or the TwoLetterISORegionName setter
 * resolves a region code or currency symbol to a CultureInfo, falling back to the invariant
 * culture. The DisplayPrice, CurrencySymbol and ISOCurrencySymbol getters compute their text from
 * that culture on every read. Formatting data comes from the CurrencyFormatData asset, loaded on
 * each call, and the culture's own NumberFormat is used when the asset has no entry. A static
 * region-to-culture map, built on the first two-letter lookup, is shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace TelraTia.InAppPurchasing.Currency
{
    public class CurrencyInfo
    {
        private static class UnicodeChars
        {
            public const char RIGHT_TO_LEFT_MARK = '\u200F';
            public const char NO_BREAK_SPACE = '\u00A0';
            public const char SPACE = ' ';
        }
        
        private static readonly string DEBUG_TAG = typeof(CurrencyInfo).Name;
        private static readonly CultureInfo DEFAULT_CULTURE_INFO = CultureInfo.InvariantCulture;

        /// <summary>
        /// Null until the first two-letter region lookup, then reused for the rest of the process.
        /// </summary>
        private static IDictionary<string, string> m_CultureFallbackMap;

        private CultureInfo m_CultureInfo;
        private double m_Amount;

        public CurrencyInfo(double amount = 0.0, string regionName = null)
        {
            m_Amount = amount;
            this.SetTwoLetterISORegionName(regionName);
        }


        public double Amount
        {
            get
            {
                return m_Amount;
            }

            set
            {
                m_Amount = value;
            }
        }

        public string CurrencySymbol
        {
            get
            {
                return this.GetCurrencySymbol();
            }
        }

        public string DisplayPrice
        {
            get
            {
                return this.GetDisplayPrice();
            }
        }

        public string ISOCurrencySymbol
        {
            get
            {
                return this.GetISOCurrencySymbol();
            }
        }

        public string TwoLetterISORegionName
        {
            get
            {
                return GetTwoLetterISORegionName(m_CultureInfo);
            }

            set
            {
                this.SetTwoLetterISORegionName(value);
            }
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", this.DisplayPrice, this.CurrencySymbol);
        }

        private static IDictionary<string, string> GetCultureFallbackMap()
        {
            IDictionary<string, string> map = new Dictionary<string, string>();

            var cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
            foreach (var culture in cultures)
            {
                if (culture != null)
                {
                    var region = GetTwoLetterISORegionName(culture);
                    // Keys are the last segment of each culture name, such as "US". When several
                    // cultures share a region, the one GetCultures lists last overwrites the
                    // others.
                    map[region] = culture.Name;
                }
            }

            return map;
        }

        private static CultureInfo GetCultureInfoForTwoLetterISORegionName(string regionName)
        {
            if (m_CultureFallbackMap == null)
            {
                m_CultureFallbackMap = GetCultureFallbackMap();
            }

            // The lookup is case-sensitive, so "us" misses the "US" key and resolves to the
            // invariant culture.
            if (m_CultureFallbackMap.ContainsKey(regionName))
            {
                var cultureName = m_CultureFallbackMap[regionName];

                CultureInfo cultureInfo = DEFAULT_CULTURE_INFO;
                try
                {
                    cultureInfo = new CultureInfo(cultureName);
                }
                catch
                {
                    // A stored name that fails to construct a culture also ends at the invariant
                    // culture, so this method never returns null.
                    cultureInfo = DEFAULT_CULTURE_INFO;
                }
                return cultureInfo;
            }
            return DEFAULT_CULTURE_INFO;
        }

        private static NumberFormatInfo GetPreparedNumberFormat(CultureInfo cultureInfo)
        {
            CurrencyFormatData currencyFormatData = CurrencyFormatData.Load();
            NumberFormatInfo formatInfo = currencyFormatData.GetNumberFormatInfo(cultureInfo);
            if (formatInfo != null)
            {
                return formatInfo;
            }
            else
            {
                return cultureInfo.NumberFormat;
            }
        }

        private static string GetPreparedISOCurrencySymbol(CultureInfo cultureInfo)
        {
            CurrencyFormatData currencyFormatData = CurrencyFormatData.Load();
            if (currencyFormatData != null)
            {
                return currencyFormatData.GetISOCurrencySymbol(cultureInfo);
            }

            // Also null when the asset exists but has no entry for this culture name.
            return null;
        }

        private static string GetFormattedPrice(CultureInfo cultureInfo, double amount)
        {
            // Replacing NumberFormat throws for a read-only culture such as the invariant
            // fallback. GetLocalizedPrice catches this and returns null, so a CurrencyInfo with no
            // resolved region has a null DisplayPrice. When the asset has an entry, each call
            // starts from a newly built NumberFormatInfo, so the edits below do not accumulate on
            // m_CultureInfo.
            cultureInfo.NumberFormat = GetPreparedNumberFormat(cultureInfo);

            // Special cases
            switch (cultureInfo.Name)
            {
                // Manually formatted currency symbols
                case "af-ZA":
                    cultureInfo.NumberFormat.CurrencyGroupSeparator = " ";
                    break;
                case "ja-JP":    // Formats as \\79700 with NumberFormatInfo.CurrencySymbol = "￥"
                    cultureInfo.NumberFormat.CurrencySymbol = "¥";
                    break;
                case "be-BY":    // Formats as Br79 700 with NumberFormatInfo.CurrencySymbol = "руб."
                    cultureInfo.NumberFormat.CurrencySymbol = "р.";
                    break;
            }
            // Clean up any \u200F characters in the currency symbol; this affects our RTL languages
            string currencySymbol = cultureInfo.NumberFormat.CurrencySymbol;

            // Manually format the currency symbol
            switch (currencySymbol)
            {
                case "د.إ.\u200F":    // It seems that Unicode's Currency Converter table is using Arabic chars and the text editor messes it up in Unity, so hardcode it
                    cultureInfo.NumberFormat.CurrencyGroupSeparator = ",";
                    break;
            }

            // Note: Apple purchases return a currency symbol with an RLM unicode character (\u200f)
            // Detect this, remove it, and reverse the currency symbol because an RLM will break your RTL currency symbol 
            // See: http://www.thepunctuationguide.com/left-to-right-mark-\u200f.html
            string rightToLeftMark = String.Format("{0}", UnicodeChars.RIGHT_TO_LEFT_MARK);
            if (currencySymbol.EndsWith(rightToLeftMark, StringComparison.Ordinal))
            {
                currencySymbol = currencySymbol.Trim(UnicodeChars.RIGHT_TO_LEFT_MARK);

                char[] charArray = currencySymbol.ToCharArray();
                Array.Reverse(charArray);
                currencySymbol = new String(charArray);
            }
            cultureInfo.NumberFormat.CurrencySymbol = currencySymbol;

            // Floor the amount to preserve the penny
            var flooredAmount = System.Math.Floor((decimal)amount * 100) / 100;
            // {0:C} uses the culture's CurrencyDecimalDigits, so a culture with zero digits rounds
            // away the cents kept by the floor; for example, 1.99 shows as 2.
            return String.Format(cultureInfo, "{0:C}", flooredAmount);
        }

        private static string GetLocalizedCurrencySymbol(CultureInfo cultureInfo)
        {
            string currencySymbol = string.Empty;
            if (cultureInfo != null)
            {
                NumberFormatInfo numberFormatInfo = GetPreparedNumberFormat(cultureInfo);
                if (numberFormatInfo != null)
                {
                    currencySymbol = numberFormatInfo.CurrencySymbol;
                }
            }

            return currencySymbol;
        }

        private static string GetLocalizedISOCurrencySymbol(CultureInfo cultureInfo)
        {
            string isoCurrencySymbol = string.Empty;

            if (cultureInfo != null)
            {
                try
                {
                    // Returns empty for a null culture, and null when the asset is missing, lacks
                    // the culture or throws, so callers can get two different empty results.
                    isoCurrencySymbol = GetPreparedISOCurrencySymbol(cultureInfo);
                }
                catch
                {
                    isoCurrencySymbol = null;
                }

            }

            return isoCurrencySymbol;
        }

        private static string GetLocalizedPrice(CultureInfo cultureInfo, double amount)
        {
            string localizedPrice = string.Empty;
            if (cultureInfo != null)
            {
                try
                {
                    localizedPrice = GetFormattedPrice(cultureInfo, amount);
                }
                catch
                {
                    localizedPrice = null;
                }
            }

            return localizedPrice;
        }

        private static string GetTwoLetterISORegionName(CultureInfo cultureInfo)
        {
            if (cultureInfo != null)
            {
                // Takes the last hyphen-separated segment: "sr-Latn-RS" gives "RS", and the
                // invariant culture's empty name gives an empty string.
                var components = cultureInfo.Name.Split('-');
                if (components.Length > 0)
                {
                    return components[components.Length - 1];
                }
            }

            return string.Empty;
        }

        private string GetDisplayPrice()
        {
            string price = GetLocalizedPrice(m_CultureInfo, m_Amount);
            if (!String.IsNullOrEmpty(price))
            {
                // Ordinary spaces, such as the af-ZA group separator set above, become no-break
                // spaces so that text layout keeps the price on one line.
                price = price.Replace(UnicodeChars.SPACE, UnicodeChars.NO_BREAK_SPACE);
            }

            return price;
        }

        private string GetCurrencySymbol()
        {
            return GetLocalizedCurrencySymbol(m_CultureInfo);
        }

        private string GetISOCurrencySymbol()
        {
            return GetLocalizedISOCurrencySymbol(m_CultureInfo);
        }

        private void SetTwoLetterISORegionName(string regionName)
        {
            CultureInfo cultureInfo = CurrencyInfo.DEFAULT_CULTURE_INFO;
            if (!string.IsNullOrEmpty(regionName))
            {
                try
                {
                    // Exactly two characters go through the region map. Anything shorter or
                    // longer, such as "$", is treated as a currency symbol.
                    if (regionName.Length == 2)
                    {
                        cultureInfo = GetCultureInfoForTwoLetterISORegionName(regionName);
                    }
                    else
                    {
                        // Slow attempt to locate match; really only necessary for certain currency-symbol regions
                        var cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
                        for (int i = 0; i < cultures.Length; ++i)
                        {
                            var regionInfo = new RegionInfo(cultures[i].Name);
                            // An exact, case-sensitive match against each region's local currency
                            // symbol. The first culture whose region matches wins, and no match
                            // leaves the invariant culture.
                            if (regionInfo.CurrencySymbol.Equals(regionName))
                            {
                                cultureInfo = new CultureInfo(cultures[i].Name);
                                break;
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    // A culture name that RegionInfo rejects ends the whole scan here, and the
                    // error is logged along with the fallback culture's name.
                    cultureInfo = DEFAULT_CULTURE_INFO;
                    var formatter = "[{0}] Unsupported region name (\"{1}\"); using fallback (\"{2}\"). Exception: {3}";
                    Debudge.LogErrorFormat(DEBUG_TAG, formatter, DEBUG_TAG, regionName, cultureInfo.Name, e);
                }
            }

            m_CultureInfo = cultureInfo;
        }
    }
}
