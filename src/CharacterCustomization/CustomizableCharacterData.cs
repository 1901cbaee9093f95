/*
 * Builds and queries a three-level lookup of theme, accessory and the character's child
 * GameObjects, and switches those objects on or off. LoadCharacterCustomization reads a Data sheet
 * and, while m_IsInitialized is false, scans the whole character hierarchy once and matches object
 * names against the sheet's keys to fill m_AllCharacterAccessories. The getters and activation
 * methods read that dictionary afterwards, so they return empty results until a build has run. The
 * sheet's default theme gets no entry of its own; its accessories and object keys are folded into
 * every other theme instead.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security;
using System.Linq;
namespace CharacterCustomization
{
    public class CustomizableCharacterData : MonoBehaviour
    {
        protected const string DEFAULT_THEME_KEY = "default";

        /// <summary>
        /// Serialized, so a saved true value also skips the dictionary build on later loads.
        /// </summary>
        [SerializeField]protected bool m_IsInitialized;
        protected Data m_CharacterData;
        protected GameObject m_Character;
        /// <summary>
        /// Serialized with the component; keys are theme names, then accessory names, then the list
        /// of matched objects.
        /// </summary>
        [SerializeField] protected AllAccessories m_AllCharacterAccessories = new AllAccessories();
        protected string m_XMLPath = string.Empty;

        public GameObject Character { get { return m_Character; } set { m_Character = value; } }
        public string XMLPath { get { return m_XMLPath; } set { m_XMLPath = value; } }

        public void LoadCharacterCustomization(string path, GameObject character)
        {
            // A null character means the hierarchy under this component's own GameObject is
            // scanned.
            m_Character = character == null ? this.gameObject : character;
            // The sheet is reloaded on every call, yet the dictionary is built only while
            // m_IsInitialized is false, so later calls replace m_CharacterData without changing
            // the matched objects.
            m_CharacterData = new Data(path);
            if (m_CharacterData != null && !m_IsInitialized)
            {
                // new character, clear previous character data
                m_AllCharacterAccessories.Clear();
                BuildGameObjectDictionary();
                m_IsInitialized = true;
            }
        }

        #region Getters
        public List<string> GetAllThemes()
        {
            return m_AllCharacterAccessories.Keys.ToList();
        }

        public List<string> GetAllAccessoriesForTheme(string theme)
        {
            // Unknown themes yield an empty list rather than null, so callers can loop without
            // checks.
            if (m_AllCharacterAccessories.ContainsKey(theme) && m_AllCharacterAccessories[theme] != null)
                return m_AllCharacterAccessories[theme].Keys.ToList();
            return new List<string>();
        }

        public List<GameObject> GetAllAccessoryGameObjects(string accessory)
        {
            List<string> themes = GetAllThemes();
            List<GameObject> result = new List<GameObject>();

            // Results are concatenated theme by theme, in the dictionary's key order; themes
            // lacking the accessory add nothing.
            for (int i = 0; i < themes.Count; ++i)
            {
                result.AddRange(GetAllGameObjectsForAccessories(themes[i], accessory));
            }

            return result;
        }

        public List<GameObject> GetAllGameObjectsForAccessories(string theme, string accessory)
        {
            if (m_AllCharacterAccessories.ContainsKey(theme) && m_AllCharacterAccessories[theme] != null &&
                m_AllCharacterAccessories[theme].ContainsKey(accessory) && m_AllCharacterAccessories[theme][accessory] != null)
            {
                return m_AllCharacterAccessories[theme][accessory];
            }

            return new List<GameObject>();
        }

        /// <summary>
        /// Unlike the other getters, this indexes the dictionary directly, so the theme and
        /// accessory must already exist; object names key the result, and two parts with the same
        /// name make Dictionary.Add throw.
        /// </summary>
        public Dictionary<string,Transform> GetAllAnchorsForAccessories(string theme, string accessory)
        {
            Dictionary<string, Transform> result = new Dictionary<string, Transform>();

            for (int i = 0; i < m_AllCharacterAccessories[theme][accessory].Count; i++)
            {
                result.Add(m_AllCharacterAccessories[theme][accessory][i].name, m_AllCharacterAccessories[theme][accessory][i].transform);
            }

            return result;
        }

        /// <summary>
        /// Flattens every theme's parts; an object stored under several themes or accessories
        /// appears once per entry.
        /// </summary>
        public List<GameObject> GetAllGameObjects()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (KeyValuePair<string, AccessoriesObjects> themePair in m_AllCharacterAccessories)
            {
                foreach (KeyValuePair<string, AccessoriesParts> accessoryPair in themePair.Value)
                {
                    foreach (GameObject gameObject in accessoryPair.Value)
                    {
                        result.Add(gameObject);
                    }
                }
            }
            return result;
        }
        #endregion

        #region Enabling/Disabling Character Elements
        /// <summary>
        /// Returns the objects it switched on, in accessory order; a theme with no entry returns an
        /// empty list and changes nothing.
        /// </summary>
        public List<GameObject> ActivateAllGameObjectsForTheme(string theme)
        {
            List<string> accessoriesForTheme = GetAllAccessoriesForTheme(theme);
            List<GameObject> result = new List<GameObject>();

            for (int i = 0; i < accessoriesForTheme.Count; ++i)
            {
                var gameObjectsForAccessory = GetAllGameObjectsForAccessories(theme, accessoriesForTheme[i]);
                for (int j = 0; j < gameObjectsForAccessory.Count; ++j)
                {
                    gameObjectsForAccessory[j].SetActive(true);
                    result.Add(gameObjectsForAccessory[j]);
                }
            }

            return result;
        }
        public void ActivateAllGameObjects()
        {
            List<GameObject> gameObjects = GetAllGameObjects();
            foreach (GameObject gameObject in gameObjects)
            {
                gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Every stored object is switched off, including parts of the default accessories merged
        /// into each theme.
        /// </summary>
        public void DeactivateAllAccessories()
        {
            List<GameObject> gameObjects = GetAllGameObjects();
            for (int i = 0; i < gameObjects.Count; ++i)
                gameObjects[i].SetActive(false);
        }
        #endregion

        #region Dictionary Builder
        /// <summary>
        /// Fetches the hierarchy and the default theme's accessory names once, then fills each
        /// non-default theme; themes whose keys match no objects still get entries with empty part
        /// lists.
        /// </summary>
        protected virtual void BuildGameObjectDictionary()
        {
            List<string> themes = m_CharacterData.GetAllThemes();
            GameObject[] allGameObjects = GetAllGameObjectsInHierarchy();
            List<string> defaultAccessories = m_CharacterData.GetAllAccessoriesForTheme(DEFAULT_THEME_KEY);

            for (int i = 0; i < themes.Count; ++i)
            {
                if(themes[i] != DEFAULT_THEME_KEY)
                   LoadAccessoriesForTheme(themes[i], allGameObjects, defaultAccessories);
            }
        }
        /// <summary>
        /// Retrieve the list of GameObjects that belong to a specific theme
        /// </summary>
        /// <param name="theme">Specified theme</param>
        /// <param name="objectsInHierarchy">All of the GameObjects retrieved for the Character</param>
        private void LoadAccessoriesForTheme(string theme, GameObject[] objectsInHierarchy)
        {
            // Overload that looks up the default accessories itself instead of taking them from
            // the caller.
            LoadAccessoriesForTheme(theme, objectsInHierarchy, m_CharacterData.GetAllAccessoriesForTheme(DEFAULT_THEME_KEY));
        }
        private void LoadAccessoriesForTheme(string theme, GameObject[] objectsInHierarchy, List<string> defaultAccessories)
        {
            // Matching is a case-insensitive substring test: with a theme object key "pir", a
            // child named "Pirate_Hat01" is kept and one named "Cap" is not.
            List<GameObject> gameObjectsForTheme = new List<GameObject>();

            //find all GameObjects with key specifed by the theme
            for (int i = 0; i < objectsInHierarchy.Length; ++i)
                if (objectsInHierarchy[i].name.ToLower().Contains(m_CharacterData.ThemeObjectKeys[theme].ToLower()))
                    gameObjectsForTheme.Add(objectsInHierarchy[i]);

            // Theme and accessory entries are created even when nothing matches, so every
            // accessory from the sheet appears as a key.
            if (!m_AllCharacterAccessories.ContainsKey(theme))
                m_AllCharacterAccessories.Add(theme, new AccessoriesObjects());

            List<string> allAccessories = new List<string>(m_CharacterData.GetAllAccessoriesForTheme(theme));
            if (defaultAccessories != null && defaultAccessories.Count > 0)
                allAccessories.AddRange(defaultAccessories);

            for (int i = 0; i < allAccessories.Count; ++i)
            {
                if (!m_AllCharacterAccessories[theme].ContainsKey(allAccessories[i]))
                    m_AllCharacterAccessories[theme].Add(allAccessories[i], new AccessoriesParts());

                // Object keys come from the theme itself plus the same accessory under the default
                // theme; e.g. accessory "hat" with key "hat01" then picks "Pirate_Hat01" out of
                // the theme-filtered objects.
                List<string> allObjectKeys = m_CharacterData.GetAllObjectKeysForThemeAccessory(theme, allAccessories[i]);
                allObjectKeys.AddRange(m_CharacterData.GetAllObjectKeysForThemeAccessory(DEFAULT_THEME_KEY, allAccessories[i]));

                for (int j = 0; j < allObjectKeys.Count; ++j)
                {
                    string objectKey = allObjectKeys[j].ToLower();
                    //find GameObject with key in name
                    for (int k = 0; k < gameObjectsForTheme.Count; ++k)
                    {
                        // Only objects already filtered by the theme key are tested, so a name
                        // must contain both the theme key and the object key; an object matching
                        // several keys is added once per key.
                        if (gameObjectsForTheme[k].name.ToLower().Contains(objectKey))
                        {
                            m_AllCharacterAccessories[theme][allAccessories[i]].Add(gameObjectsForTheme[k]);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Inactive children are included through the true argument, as is the root itself, so
        /// hidden parts can be found and later enabled.
        /// </summary>
        protected GameObject[] GetAllGameObjectsInHierarchy()
        {
            Transform[] allTransforms = m_Character.GetComponentsInChildren<Transform>(true);
            GameObject[] allGameObjects = new GameObject[allTransforms.Length];
            for (int i = 0; i < allTransforms.Length; ++i)
                allGameObjects[i] = allTransforms[i].gameObject;
            return allGameObjects;
        }
    }
}
