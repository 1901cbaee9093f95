/*
 * Implements ICloudStorageService without storing anything: Init and every Save do nothing, Sync
 * returns true, and each Load hands back its defaultValue.
 */
namespace TelraTia.CloudStorage
{

  public class CloudStorageService_Default : ICloudStorageService
  {
    public CloudStorageService_Default()
    {
    }

    public void Init()
    {
    }

    public bool Sync()
    {
      // Reports success although nothing is synced, so callers that treat false as a failure never
      // see one.
      return true;
    }

    public void Save(string key, bool value)
    {
    }

    public void Save(string key, int value)
    {
    }

    public void Save(string key, float value)
    {
    }

    public void Save(string key, string value)
    {
    }

    public bool Load(string key, bool defaultValue)
    {
      return defaultValue;
    }

    public int Load(string key, int defaultValue)
    {
      return defaultValue;
    }

    public float Load(string key, float defaultValue)
    {
      return defaultValue;
    }

    public string Load(string key, string defaultValue)
    {
      return defaultValue;
    }
  }

}
