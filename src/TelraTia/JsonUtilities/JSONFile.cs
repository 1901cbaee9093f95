using System.Collections;
using UnityEngine;

namespace TelraTia.JsonUtilities
{
    /// <summary>
    /// A JSON file read into a Hashtable; its top-level keys hold the decoded values.
    /// </summary>
    public class JSONFile : ScriptableObject
    {
        #region Fields

        private Hashtable m_Data = new Hashtable();

        #endregion // Fields

        #region Public methods

        /// <summary>
        /// Fills the file from JSON text; text that is not a JSON object leaves it empty.
        /// </summary>
        public void ParseFromString(string json)
        {
            m_Data = json.hashtableFromJson();
        }

        public bool ContainsKey(string key)
        {
            return m_Data.ContainsKey(key);
        }

        /// <summary>
        /// The decoded value of a top-level key, or the default when the key is missing.
        /// </summary>
        public object GetObjectValue(string key, object defaultValue)
        {
            return m_Data.ContainsKey(key) ? m_Data[key] : defaultValue;
        }

        #endregion // Public methods
    }
}
