/// <summary>
/// Keeps the level chosen in the menu for the gameplay scene.
/// </summary>
public class DisasterManager : SingletonComponent<DisasterManager>
{
    #region members
    protected CurrentLevelData m_CurrentLevelData;
    #endregion

    #region properties
    public CurrentLevelData CurrentLevelData
    {
        get { return m_CurrentLevelData; }
        set { m_CurrentLevelData = value; }
    }
    #endregion
}
