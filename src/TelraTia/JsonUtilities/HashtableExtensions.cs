using System;
using System.Collections;
using System.Globalization;

namespace TelraTia.JsonUtilities
{
    public static class HashtableExtensions
    {
        /// <summary>
        /// Typed read of a key. Decoded numbers are doubles, so a value converts to T when it can;
        /// a missing key or a value of another type gives the default.
        /// </summary>
        public static T GetValue<T>(this Hashtable table, string key, T defaultValue)
        {
            object value = table.ContainsKey(key) ? table[key] : null;
            if (value is T)
            {
                return (T)value;
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)))
            {
                try
                {
                    return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                }
                catch (InvalidCastException)
                {
                }
                catch (OverflowException)
                {
                }
            }
            return defaultValue;
        }
    }
}
