/*
 * Forwards Init, Sync and the typed Save and Load overloads to a CloudStorageService_Default
 * instance that it creates itself. With that service, saves are discarded, every Load returns the
 * default it is passed, and Sync reports true.
 */
using UnityEngine;

namespace TelraTia.CloudStorage
{
  public class CloudStorage
  {

    /// <summary>
    /// Created together with the wrapper; every public method delegates straight to it.
    /// </summary>
    CloudStorageService_Default m_CloudStorage = new CloudStorageService_Default();

    public void Init()
    {
      m_CloudStorage.Init();
    }

    public bool Sync()
    {
      return m_CloudStorage.Sync();
    }

    #region Save value overrides

    public void Save(string key, bool value)
    {
      m_CloudStorage.Save(key, value);
    }

    public void Save(string key, int value)
    {
      m_CloudStorage.Save(key, value);
    }

    public void Save(string key, float value)
    {
      m_CloudStorage.Save(key, value);
    }

    public void Save(string key, string value)
    {
      m_CloudStorage.Save(key, value);
    }

    #endregion

    #region Load value Overrides

    public bool Load(string key, bool defaultValue)
    {
      // The caller's defaultValue is what comes back when the service holds nothing, which with
      // this service is every call.
      return m_CloudStorage.Load(key, defaultValue);
    }

    public int Load(string key, int defaultValue)
    {
      return m_CloudStorage.Load(key, defaultValue);
    }

    public float Load(string key, float defaultValue)
    {
      return m_CloudStorage.Load(key, defaultValue);
    }

    public string Load(string key, string defaultValue)
    {
      return m_CloudStorage.Load(key, defaultValue);
    }
    #endregion

  }
}
