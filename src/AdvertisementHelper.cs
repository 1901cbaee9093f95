using System;

/// <summary>
/// Advertisement state shared by the ad modules.
/// </summary>
public static class AdvertisementHelper
{
    private const string BIRTH_YEAR_KEY = "BIRTHYEAR";
    private const int UNDERAGE_AGE_LIMIT = 13;

    private static bool? m_IsUnderage = null;

    /// <summary>
    /// Whether the player is under the age limit, or has not given an age yet. The saved birth
    /// year is read the first time this is asked.
    /// </summary>
    public static bool IsUnderage
    {
        get
        {
            if (m_IsUnderage == null)
            {
                UpdateUnderageStatus();
            }
            return m_IsUnderage.Value;
        }
    }

    /// <summary>
    /// An underage player is shown no third-party ads; the game's own store banner takes their
    /// place.
    /// </summary>
    public static bool ShouldShowStoreBanner()
    {
        return IsUnderage;
    }

    /// <summary>
    /// Re-reads the birth year the age gate saved.
    /// </summary>
    public static void UpdateUnderageStatus()
    {
        int birthYear = SaveManager.Instance.Load(BIRTH_YEAR_KEY, 0);
        m_IsUnderage = birthYear == 0 || DateTime.Now.Year - birthYear < UNDERAGE_AGE_LIMIT;
    }
}
