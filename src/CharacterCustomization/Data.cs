/*
 * Parses a character customization sheet, an XML text asset loaded through Resources, into plain
 * lookups: theme key to accessory key to object-key strings, plus each theme's name-matching key.
 * The constructor loads everything at once and throws FileLoadException when the asset is missing.
 * Parsing walks themes, then accessories, then object keys, and subclasses can override each step
 * or read further sections in OnGameFlowLoaded.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Security;
using System.Linq;

namespace CharacterCustomization
{
    public class Data
    {
        private const string THEMES_TAG = "themes";
        private const string THEME_TAG = "theme";
        private const string ACCESSORY_TAG = "accessory";
        private const string OBJECT_KEY_TAG = "objectKey";
        private const string KEY_ATTRIBUTE = "key";

        /// <summary>
        /// Theme keys to accessory keys to object-key strings, e.g. "pirate" to "hat" to a list
        /// holding "hat01".
        /// </summary>
        protected Dictionary<string, Dictionary<string, List<string>>> m_CategorizedItems =
            new Dictionary<string, Dictionary<string, List<string>>>();
        /// <summary>
        /// Theme key to the substring used to pick that theme's objects by name; falls back to the
        /// theme key itself when no objectKey attribute is given.
        /// </summary>
        protected Dictionary<string, string> m_ThemeObjectKeys = new Dictionary<string, string>();

        public Dictionary<string, Dictionary<string, List<string>>> CategorizedItems { get { return m_CategorizedItems; } }
        public Dictionary<string, string> ThemeObjectKeys { get { return m_ThemeObjectKeys; } }

        public Data(string path)
        {
            if (!LoadCharacterData(path))
                throw new FileLoadException("Failed to Load Character Customization Data");
        }

        /// <summary>
        /// Retrieve all keys/names for themes
        /// </summary>
        /// <returns>Theme keys/name</returns>
        public List<string> GetAllThemes()
        {
            if (m_CategorizedItems != null)
                return m_CategorizedItems.Keys.ToList();

            return new List<string>();
        }

        public List<string> GetAllAccessoriesForTheme(string theme)
        {
            if (m_CategorizedItems.ContainsKey(theme) && m_CategorizedItems[theme] != null)
                return m_CategorizedItems[theme].Keys.ToList();

            return new List<string>();
        }

        public List<string> GetAllObjectKeysForThemeAccessory(string theme, string accessory)
        {
            if (m_CategorizedItems.ContainsKey(theme) && m_CategorizedItems[theme] != null && m_CategorizedItems[theme].ContainsKey(accessory) && m_CategorizedItems[theme][accessory] != null)
                return m_CategorizedItems[theme][accessory];

            return new List<string>();
        }

        protected virtual bool LoadCharacterData(string path)
        {
            // The path is relative to a Resources folder and has no extension; an asset that is
            // not a TextAsset is treated as missing.
            TextAsset configFile = Resources.Load(path) as TextAsset;

            if (configFile == null)
            {
                Debug.LogError(" The path characther sheet : " + path + ", doesn't exist ");
                return false;
            }

            Mono.Xml.SecurityParser xmlDoc = new Mono.Xml.SecurityParser();
            xmlDoc.LoadXml(configFile.text);

            SecurityElement root = xmlDoc.ToXml();

            LoadThemes(root);
            // Runs after themes are parsed, so overrides can rely on the theme lookups.
            OnGameFlowLoaded(root);

            return true;
        }

        protected virtual void OnGameFlowLoaded(SecurityElement root) { }

        protected virtual void LoadThemes(SecurityElement root)
        {
            // Only a child of the root tagged themes is read, e.g. <themes><theme key="pirate"
            // objectKey="pir"><accessory
            // key="hat"><objectKey>hat01</objectKey></accessory></theme></themes>.
            SecurityElement themesElement = root.SearchForChildByTag(THEMES_TAG);

            if (themesElement != null)
            {
                foreach (SecurityElement theme in themesElement.Children)
                {
                    // Children without a key attribute are skipped, whatever their tag.
                    if (theme.Attributes != null && theme.Attributes.ContainsKey(KEY_ATTRIBUTE))
                    {
                        string themeKey = theme.Attribute(KEY_ATTRIBUTE);
                        string objectKey = string.Empty;
                        if (theme.Attributes.ContainsKey(OBJECT_KEY_TAG))
                        {
                            objectKey = theme.Attribute(OBJECT_KEY_TAG);
                        }
                        // Repeated theme keys merge into one entry, and the first occurrence
                        // decides the theme's object key.
                        if (!m_CategorizedItems.ContainsKey(themeKey))
                        {
                            m_CategorizedItems.Add(themeKey, new Dictionary<string, List<string>>());
                        }

                        if (!m_ThemeObjectKeys.ContainsKey(themeKey) && !string.IsNullOrEmpty(objectKey))
                        {
                            m_ThemeObjectKeys.Add(themeKey, objectKey);
                        }
                        else if (!m_ThemeObjectKeys.ContainsKey(themeKey) && string.IsNullOrEmpty(objectKey))
                        {
                            m_ThemeObjectKeys.Add(themeKey, themeKey);
                        }

                        LoadAccessories(theme, themeKey);
                    }
                }
            }
        }

        protected virtual void LoadAccessories(SecurityElement theme, string themeKey)
        {
            // The accessory tag only gates the loop; once one accessory child exists, every child
            // carrying a key attribute is read as an accessory.
            if (theme.SearchForChildByTag(ACCESSORY_TAG) == null)
                return;

            foreach (SecurityElement accessory in theme.Children)
            {
                if (accessory.Attributes != null && accessory.Attributes.ContainsKey(KEY_ATTRIBUTE))
                {
                    string accessoryKey = accessory.Attribute(KEY_ATTRIBUTE);

                    if (!m_CategorizedItems[themeKey].ContainsKey(accessoryKey))
                    {
                        m_CategorizedItems[themeKey].Add(accessoryKey, new List<string>());
                    }
                    LoadObjectKeys(accessory, themeKey, accessoryKey);
                }
            }
        }

        protected virtual void LoadObjectKeys(SecurityElement accessory, string themeKey, string accessoryKey)
        {
            if (accessory.SearchForChildByTag(OBJECT_KEY_TAG) == null)
                return;
            // Likewise, once one objectKey child exists every child's text is taken as an object
            // key; duplicates within an accessory are dropped.
            foreach (SecurityElement objectKeys in accessory.Children)
            {
                string objectKey = objectKeys.Text;
                if (!m_CategorizedItems[themeKey][accessoryKey].Contains(objectKey))
                    m_CategorizedItems[themeKey][accessoryKey].Add(objectKey);
            }
        }
    }
}
