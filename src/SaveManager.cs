/*
 * Keeps saved ints in PlayerPrefs through one lazily created instance; booleans are read from the
 * same int entries, where any nonzero value counts as true.
 */
using UnityEngine;

/// <summary>
/// Saved game values, kept in PlayerPrefs.
/// </summary>
public class SaveManager
{
    private SaveManager() {}

    private static SaveManager m_Instance = null;

    public static SaveManager Instance
    {
        get
        {
            if (m_Instance == null) { m_Instance = new SaveManager(); }

            return m_Instance;
        }
    }

    public void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        // Writes the prefs to storage after every set instead of waiting for the app to quit.
        PlayerPrefs.Save();
    }

    public int Load(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public bool Load(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    }
}
