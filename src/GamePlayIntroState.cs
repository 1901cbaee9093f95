/// <summary>
/// The level's intro: the current character runs in, then the intro is done and play begins.
/// </summary>
public class GamePlayIntroState : GamePlayBaseState
{
    #region properties
    public override string StateId
    {
        get { return eGamePlayStateID.INTRO; }
    }
    #endregion

    #region methods
    public override void OnBegin()
    {
        base.OnBegin();
        StartIntroSequence();
    }

    protected virtual void StartIntroSequence()
    {
        GamePlayContext.BringCharacterIn(GamePlayContext.CurrentCharacter, OnIntroSequenceDone);
    }

    protected void OnIntroSequenceDone()
    {
        m_IsRunning = false;
        m_IsDone = true;
    }
    #endregion
}
