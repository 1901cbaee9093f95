/*
 * Reads the "RateThisApp" section of a JSON configuration into prompt settings and a platform url.
 * Awake calls the inherited Load, and the LoadFromJsonFile override takes the parsed file. Within
 * it, the Url object goes to PlatformSpecificUrl.Load, the Settings object goes to LoadSettings,
 * and UseAgeGate is read directly. The fields start at the Defaults constants, so a missing
 * section leaves them there. Url formats the platform url with AppIdentifier on each read, so
 * changing AppIdentifier later takes effect without a reload.
 */
namespace TelraTia.RateThisApp.Configurations
{
  using TelraTia.Configurations;
  using TelraTia.Configurations.JSON;
  using TelraTia.JsonUtilities;
  using System.Collections;

  /// <summary>
  /// Rate this app configuration implementation
  /// </summary>
  public class RateThisAppConfiguration : DynamicConfiguration
  {
   
    //------------------------------------------------------------------------/
    // Fields
    //------------------------------------------------------------------------/
    #region Fields

    private bool m_UseAgeGate;
    /// <summary>
    /// These starting values equal the fallbacks in LoadSettings, so a field reads the same whether
    /// its whole section is absent or only its key is.
    /// </summary>
    private bool m_ShowToPaid = Defaults.SHOW_TO_PAID;
    private bool m_ShowToFree = Defaults.SHOW_TO_FREE;
    private bool m_ShowToTrial = Defaults.SHOW_TO_TRIAL;
    private int m_MinLoopsSession = Defaults.MIN_LOOPS_SESSION;
    private int m_MinLoopsLifetime = Defaults.MIN_LOOPS_LIFETIME;
    private int m_MaxPerSession = Defaults.MAX_PER_SESSION;

    // actual url associated with data
    private PlatformSpecificUrl m_PlatformUrl = new PlatformSpecificUrl();

    // app identifier
    private string m_AppIdentifier = string.Empty;

    #endregion // Fields

    //------------------------------------------------------------------------/
    // Methods
    //------------------------------------------------------------------------/
    #region Methods

    /// <summary>
    /// Default constructor
    /// </summary>
    public RateThisAppConfiguration() { }

    #endregion // Methods

    //------------------------------------------------------------------------/
    // Properties
    //------------------------------------------------------------------------/
    #region Properties

    /// <summary>
    /// Identifier for the app (inserted into the platform url)
    /// </summary>
    public string AppIdentifier
    {
      get { return m_AppIdentifier; }
      set { m_AppIdentifier = value; }
    }

    /// <summary>
    /// Gets the platform specific url formatted with the app identifier
    /// </summary>
    public string Url
    {
      // Recomputed on every get rather than cached.
      get { return GetUrl(m_PlatformUrl, m_AppIdentifier); }
    }

    public bool UseAgeGate { get { return m_UseAgeGate; } }

    #endregion // Properties

    //------------------------------------------------------------------------/
    // Inherited methods
    //------------------------------------------------------------------------/
    #region Inherited methods

    /// <summary>
    /// Key for the configuration
    /// </summary>
    protected override string Key
    {
      get { return Keys.ROOT; }
    }

    public bool ShowToPaid { get { return m_ShowToPaid; } }
    public bool ShowToFree { get { return m_ShowToFree; } }
    public bool ShowToTrial { get { return m_ShowToTrial; } }
    public int MinLoopsSession { get { return m_MinLoopsSession; } }
    public int MinLoopsLifetime { get { return m_MinLoopsLifetime; } }
    public int MaxPerSession { get { return m_MaxPerSession; } }

    /// <summary>
    /// Awake
    /// </summary>
    private void Awake()
    {
      Load();
    }

    /// <summary>
    /// Load Data From JSON File
    /// </summary>
    /// <param name="jsonFile">file to read the configuration from</param>
    protected override void LoadFromJsonFile(JSONFile jsonFile)
    {
      // A null file, or one without the root key, leaves every field untouched.
      if (jsonFile != null && jsonFile.ContainsKey(Keys.ROOT))
      {
        // A root value that isn't a Hashtable makes the as-cast yield null, so nothing is loaded.
        Hashtable catalog = jsonFile.GetObjectValue(Keys.ROOT, null) as Hashtable;

        if (catalog != null)
        {
          Hashtable url = catalog.GetValue<Hashtable>(Keys.URL, null);

          if (url != null)
          {
            m_PlatformUrl.Load(url);
          }

          Hashtable settings = catalog.GetValue<Hashtable>(Keys.SETTINGS, null);

          if (settings != null)
          {
            LoadSettings(settings);
          }

          // Unlike the settings, this is read whenever the root object exists; a missing key sets
          // it to false rather than keeping the earlier value.
          m_UseAgeGate = catalog.GetValue<bool>(Keys.USE_AGE_GATE, false);
        }
      }
    }

    private void LoadSettings(Hashtable settings)
    {
      // Each key missing from settings resets its field to the Defaults value, not to what an
      // earlier load set. For example, settings holding only MaxPerSession 3 give MaxPerSession 3
      // and MinLoopsSession 2.
      m_ShowToPaid = settings.GetValue<bool>(Keys.Settings.SHOW_TO_PAID, Defaults.SHOW_TO_PAID);
      m_ShowToFree = settings.GetValue<bool>(Keys.Settings.SHOW_TO_FREE, Defaults.SHOW_TO_FREE);
      m_ShowToTrial = settings.GetValue<bool>(Keys.Settings.SHOW_TO_TRIAL, Defaults.SHOW_TO_TRIAL);
      m_MinLoopsSession = settings.GetValue<int>(Keys.Settings.MIN_LOOPS_SESSION, Defaults.MIN_LOOPS_SESSION);
      m_MinLoopsLifetime = settings.GetValue<int>(Keys.Settings.MIN_LOOPS_LIFETIME, Defaults.MIN_LOOPS_LIFETIME);
      m_MaxPerSession = settings.GetValue<int>(Keys.Settings.MAX_PER_SESSION, Defaults.MAX_PER_SESSION);
    }

    /// <summary>
    /// Get platform specific url
    /// </summary>
    /// <returns>the formatted url</returns>
    private static string GetUrl(PlatformSpecificUrl platformUrl, string appId)
    {
      // The platform url serves as a string.Format pattern with the app id as {0}; for example,
      // "store/app{0}" with id "123" gives "store/app123".
      string url = platformUrl.Url;

      // A null or empty url is returned as is, skipping Format, which would throw on null.
      if (!string.IsNullOrEmpty(url))
      {
        url = string.Format(url, appId);
      }

      return url;
    }

    #endregion // Inherited methods

    #region Nested Classes

    private static class Defaults
    {
      /// <summary>
      /// Fallbacks for fields absent from the Settings object.
      /// </summary>
      public const bool SHOW_TO_PAID = true;
      public const bool SHOW_TO_FREE = false;
      public const bool SHOW_TO_TRIAL = true;
      public const int MIN_LOOPS_SESSION = 2;
      public const int MIN_LOOPS_LIFETIME = 6;
      public const int MAX_PER_SESSION = 1;

    }

    private static class Keys
    {
      /// <summary>
      /// ROOT is both the section name in the JSON file and this configuration's Key.
      /// </summary>
      public const string ROOT = "RateThisApp";
      public const string URL = "Url";
      public const string USE_AGE_GATE = "UseAgeGate";
      public const string SETTINGS = "Settings";
      public const string DATA_SERVER_CLIENT = "RateThisApp";

      public static class Settings
      {
        public const string SHOW_TO_PAID = "ShowToPaid";
        public const string SHOW_TO_FREE = "ShowToFree";
        public const string SHOW_TO_TRIAL = "ShowToTrial";
        public const string MIN_LOOPS_SESSION = "MinLoopsSession";
        public const string MIN_LOOPS_LIFETIME = "MinLoopsLifetime";
        public const string MAX_PER_SESSION = "MaxPerSession";
      }
    }

    #endregion // Nested Classes

  }

}
