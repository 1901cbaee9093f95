using System.Collections;
using System.Globalization;
using UnityEngine;
using TelraTia.JsonUtilities;

/// <summary>
/// Localized strings of the device language, read from the strings file under Resources. A key is
/// looked up in the language, then the base language, then the fallback language.
/// </summary>
public class LocalizationManager : SingletonComponent<LocalizationManager>
{
    #region Constants

    private const string STRINGS_PATH = "Localization/Strings";
    private const string FALLBACK_LANGUAGE = "EN";

    #endregion // Constants

    #region Fields

    private Hashtable m_Strings = new Hashtable();
    private string m_Language;
    private string m_BaseLanguage;

    #endregion // Fields

    #region Properties

    /// <summary>
    /// The device language with its region, e.g. "EN-GB"; the base language when it has none.
    /// </summary>
    public string Language
    {
        get { return m_Language; }
    }

    /// <summary>
    /// The device language without its region, e.g. "EN".
    /// </summary>
    public string BaseLanguage
    {
        get { return m_BaseLanguage; }
    }

    public string BaseLanguageFallback
    {
        get { return FALLBACK_LANGUAGE; }
    }

    #endregion // Properties

    #region Unity events

    private void Awake()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        m_BaseLanguage = culture.TwoLetterISOLanguageName.ToUpperInvariant();
        m_Language = string.IsNullOrEmpty(culture.Name) ? m_BaseLanguage : culture.Name.ToUpperInvariant();

        TextAsset file = Resources.Load<TextAsset>(STRINGS_PATH);
        if (file != null)
        {
            m_Strings = file.text.hashtableFromJson();
        }
    }

    #endregion // Unity events

    #region Public methods

    /// <summary>
    /// The text for a key, or an empty string when no language of the lookup order has it.
    /// </summary>
    public string GetLocalizedString(string key)
    {
        foreach (string language in new string[] { m_Language, m_BaseLanguage, FALLBACK_LANGUAGE })
        {
            Hashtable strings = m_Strings[language] as Hashtable;
            if (strings != null && strings[key] is string)
            {
                return (string)strings[key];
            }
        }
        return string.Empty;
    }

    #endregion // Public methods
}
