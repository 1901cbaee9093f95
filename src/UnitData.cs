/// <summary>
/// What one unit of a sequence holds on each lane: an energon pattern id (empty for none), an
/// obstacle, a civilian and a heart (NONE for none).
/// </summary>
public class UnitData
{
    #region members
    /// <summary>
    /// The owning sequence as passed to Init; nothing here checks it for null or registers this
    /// unit with it.
    /// </summary>
    protected SequenceData m_SequenceData;
    /// <summary>
    /// Each lane field below is written only by Init, since every property is read-only; until Init
    /// runs the two ids are null and each height holds its enum's zero value.
    /// </summary>
    protected string m_TopEnergonPatternId;
    protected string m_BottomEnergonPatternId;
    protected GameEnums.eObstacleHeight m_TopObstacleHeight;
    protected GameEnums.eObstacleHeight m_BottomObstacleHeight;
    protected GameEnums.eCivilianHeight m_TopCivilianHeight;
    protected GameEnums.eCivilianHeight m_BottomCivilianHeight;
    protected GameEnums.eHeartHeight m_TopHeartHeight;
    protected GameEnums.eHeartHeight m_BottomHeartHeight;
    #endregion

    #region properties
    public SequenceData SequenceData
    {
        get { return m_SequenceData; }
    }

    public string TopEnergonPatternId
    {
        get { return m_TopEnergonPatternId; }
    }

    public string BottomEnergonPatternId
    {
        get { return m_BottomEnergonPatternId; }
    }

    public GameEnums.eObstacleHeight TopObstacleHeight
    {
        get { return m_TopObstacleHeight; }
    }

    public GameEnums.eObstacleHeight BottomObstacleHeight
    {
        get { return m_BottomObstacleHeight; }
    }

    public GameEnums.eCivilianHeight TopCivilianHeight
    {
        get { return m_TopCivilianHeight; }
    }

    public GameEnums.eCivilianHeight BottomCivilianHeight
    {
        get { return m_BottomCivilianHeight; }
    }

    public GameEnums.eHeartHeight TopHeartHeight
    {
        get { return m_TopHeartHeight; }
    }

    public GameEnums.eHeartHeight BottomHeartHeight
    {
        get { return m_BottomHeartHeight; }
    }

    public bool ContainsCivilian
    {
        // True if either lane has a civilian: top NONE with any other bottom height gives true,
        // both NONE gives false; obstacles, hearts and energon ids play no part.
        get { return m_TopCivilianHeight != GameEnums.eCivilianHeight.NONE || m_BottomCivilianHeight != GameEnums.eCivilianHeight.NONE; }
    }
    #endregion

    #region methods
    /// <summary>
    /// Overwrites every field from its arguments in one call with no checks, so calling it again
    /// replaces the whole unit rather than merging; the arguments pair up as top then bottom for
    /// each kind.
    /// </summary>
    public void Init(SequenceData owner, string topEnergonPatternId, string bottomEnergonPatternId, GameEnums.eObstacleHeight topObstacle, GameEnums.eObstacleHeight bottomObstacle, GameEnums.eCivilianHeight topCivilian, GameEnums.eCivilianHeight bottomCivilian, GameEnums.eHeartHeight topHeart, GameEnums.eHeartHeight bottomHeart)
    {
        m_SequenceData = owner;
        m_TopEnergonPatternId = topEnergonPatternId;
        m_BottomEnergonPatternId = bottomEnergonPatternId;
        m_TopObstacleHeight = topObstacle;
        m_BottomObstacleHeight = bottomObstacle;
        m_TopCivilianHeight = topCivilian;
        m_BottomCivilianHeight = bottomCivilian;
        m_TopHeartHeight = topHeart;
        m_BottomHeartHeight = bottomHeart;
    }
    #endregion
}
