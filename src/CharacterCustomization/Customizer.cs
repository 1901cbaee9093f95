/*
 * Shows and hides a character's accessory objects by theme and accessory name, delegating all
 * lookups to a CustomizableCharacterData component on the same GameObject. Initialize must run
 * first: it adds that component if missing, loads the sheet named by m_CharacterSheetName from the
 * Resources path under PREFABS_PATH, and hides every matched object. Afterwards SetAccessory and
 * its batch forms switch on one theme's version of an accessory, by default after hiding that
 * accessory in all themes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CharacterCustomization
{
    public class Customizer : MonoBehaviour
    {
        [UnityEngine.SerializeField]protected CustomizableCharacterData m_CharacterData;

        [UnityEngine.SerializeField]protected string m_CharacterSheetName = string.Empty;
        public string CharacterSheetName { get { return m_CharacterSheetName; } set { m_CharacterSheetName = value; } }

        public const string PREFABS_PATH = "XML/CharacterCustomization/";

        public struct sCharacterItems
        {
            public string Theme;
            public string Accessory;
        }

        /// <summary>
        /// Only looks up an existing component; creating one is left to Initialize.
        /// </summary>
        protected virtual void Awake()
        {
            if (m_CharacterData == null)
                m_CharacterData = GetComponent<CustomizableCharacterData>();
        }

        public virtual void Initialize()
        {
            if (m_CharacterSheetName != string.Empty)
            {
                if (m_CharacterData == null)
                    m_CharacterData = gameObject.AddComponent<CustomizableCharacterData>();

                // E.g. a sheet name "Knight" loads the Resources text asset at
                // "XML/CharacterCustomization/Knight".
                m_CharacterData.LoadCharacterCustomization(PREFABS_PATH + m_CharacterSheetName, gameObject);

                // Starts from a fully hidden character, so only accessories set afterwards are
                // visible.
                HideAllAccessories();
            }
            else
            { 
                Debug.LogWarning("CharacterCustomization::Initialize : XML sheet name is not defined"); 
            }
        }

        #region Handle character based on XML data

        /// <summary>
        /// Each pair uses SetAccessory's default hiding, so a later item hides an earlier one only
        /// when both share an accessory name.
        /// </summary>
        public virtual void SetAccessories(List<sCharacterItems> items)
        {
            for (int i = 0; i < items.Count; ++i)
            {
                SetAccessory(items[i].Theme, items[i].Accessory);
            }
        }

        /// <summary>
        /// With hideOtherThemes true the accessory is switched off in every theme first, so only
        /// the requested theme's version stays visible; returns the parts it enabled, which may be
        /// empty.
        /// </summary>
        public virtual List<GameObject> SetAccessory(string theme, string accessory, bool hideOtherThemes = true)
        {
            if (hideOtherThemes == true)
                HideAccessory(accessory);
            return EnableItem(theme, accessory);
        }

        /// <summary>
        /// Goes accessory by accessory, so with the default flag each accessory's other-theme
        /// versions are hidden before this theme's are shown.
        /// </summary>
        public void EnableAllAccessoriesForTheme(string theme, bool hideOtherThemes = true)
        {
            List<string> allAccessories = GetAllAccessoriesForTheme(theme);
            foreach (string accessory in allAccessories)
            {
                SetAccessory(theme, accessory, hideOtherThemes);
            }
        }

        public void EnableAllAccessories()
        {
            m_CharacterData.ActivateAllGameObjects();
        }

        public virtual void HideAccessory(string theme, string accessory)
        {
            DisableItem(theme, accessory);
        }

        public virtual void HideAccessory(string accessory)
        {
            List<string> allThemes = m_CharacterData.GetAllThemes();
            for (int i = 0; i < allThemes.Count; ++i)
            {
                HideAccessory(allThemes[i], accessory);
            }
        }

        /// <summary>
        /// Uses an exact, case-sensitive name comparison; because default accessories are merged
        /// into every theme during the build, such an accessory is reported for every non-default
        /// theme.
        /// </summary>
        public virtual List<string> GetAllAccessoryThemes(string accessory)
        {
            List<string> result = new List<string>();
            List<string> allThemes = m_CharacterData.GetAllThemes();
            for (int i = 0; i < allThemes.Count; i++)
            {
                List<string> allAccessories = m_CharacterData.GetAllAccessoriesForTheme(allThemes[i]);
                for (int j = 0; j < allAccessories.Count; j++)
                {
                    if (allAccessories[j] == accessory)
                    {
                        result.Add(allThemes[i]);
                    }
                }
            }
            return result;
        }
        #endregion

        #region Getters
        /// <summary>
        /// Returns null, not an empty list, when no data component exists, unlike the data
        /// component's own getters.
        /// </summary>
        public List<string> GetAllAccessoriesForTheme(string theme)
        {
            if(m_CharacterData != null)
                return m_CharacterData.GetAllAccessoriesForTheme(theme);

            return null;
        }
        public List<GameObject> GetAllGameObjectForAccessory(string accessory)
        {
            if(m_CharacterData!=null)
                return m_CharacterData.GetAllAccessoryGameObjects(accessory);
            
            return null;
        }

        #endregion

        #region Internal Handling of GameObjects
        protected virtual void HideAllAccessories()
        {
            m_CharacterData.DeactivateAllAccessories();
        }

        /// <summary>
        /// Null entries, which Unity's equality also reports for destroyed objects, are skipped
        /// rather than throwing.
        /// </summary>
        protected virtual List<GameObject> EnableItem(string theme, string accessory)
        {
            List<GameObject> accessoryParts = m_CharacterData.GetAllGameObjectsForAccessories(theme, accessory);
            for (int i = 0; i < accessoryParts.Count; ++i)
            {
                if (accessoryParts[i] != null)
                    accessoryParts[i].SetActive(true);
            }

            return accessoryParts;
        }

        protected virtual void DisableItem(string theme, string accessory)
        {
            List<GameObject> accessoryParts = m_CharacterData.GetAllGameObjectsForAccessories(theme, accessory);
            for (int i = 0; i < accessoryParts.Count; ++i)
            {
                if (accessoryParts[i] != null)
                    accessoryParts[i].SetActive(false);
            }
        }
        #endregion
    }
}
