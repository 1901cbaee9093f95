using DG.Tweening;
using UnityEngine;

/// <summary>
/// Intro of the catch-baddies levels: the Morbots are loaded, then the character's portal opens
/// and the character jumps out of it onto its lane, which ends the intro.
/// </summary>
public class GameplayIntroStateCatchBaddies : GamePlayIntroState
{
    #region members
    [SerializeField] protected GameObject m_CharacterPortal = null;
    [SerializeField] protected float m_WaitForPortalTime = 1f;
    [SerializeField] protected float m_WaitForCharacterJumpOutTime = 1f;
    [SerializeField] protected float m_CharacterJumpOutDuration = 0.5f;

    protected Timer m_WaitTimer = new Timer();
    #endregion

    #region properties
    protected GamePlayContext CurrentContext
    {
        get { return GamePlayContext; }
    }

    protected MorbotGroupController MorbotGroupController
    {
        get { return (CurrentContext as DisasterMachineContext).MorbotGroupController; }
    }
    #endregion

    #region MONOBEHAVIOUR
    protected virtual void Update()
    {
        m_WaitTimer.Update();
    }
    #endregion

    #region methods
    /// <summary>
    /// The Morbot intro starts once every Morbot is loaded.
    /// </summary>
    protected override void StartIntroSequence()
    {
        MorbotGroupController.m_OnAllMorbotLoaded += StartMorbotIntro;
        MorbotGroupController.LoadMorbots();
    }

    protected virtual void StartMorbotIntro()
    {
        MorbotGroupController.m_OnAllMorbotLoaded -= StartMorbotIntro;
        m_WaitTimer.m_OnDone += ShowCharacterPortal;
        m_WaitTimer.Start(m_WaitForPortalTime);
    }

    protected virtual void ShowCharacterPortal()
    {
        m_WaitTimer.m_OnDone -= ShowCharacterPortal;
        OpenPortal();
        m_WaitTimer.m_OnDone += TriggerCharacterJumpOut;
        m_WaitTimer.Start(m_WaitForCharacterJumpOutTime);
    }

    protected void OpenPortal()
    {
        m_CharacterPortal.SetActive(true);
    }

    /// <summary>
    /// The character comes out at the portal and lands on the top lane's anchor; the portal then
    /// closes and play can begin.
    /// </summary>
    protected void TriggerCharacterJumpOut()
    {
        m_WaitTimer.m_OnDone -= TriggerCharacterJumpOut;

        Character character = GamePlayContext.CurrentCharacter;
        Lane lane = GamePlayContext.GetLane(GameEnums.eLane.TOP);
        character.gameObject.SetActive(true);
        character.PlaceOnLane(lane);
        character.transform.position = m_CharacterPortal.transform.position;
        character.transform.DOMove(lane.CharacterAnchor.position, m_CharacterJumpOutDuration).SetEase(Ease.OutQuad).OnComplete(OnCharacterJumpedOut);
    }

    protected void OnCharacterJumpedOut()
    {
        m_CharacterPortal.SetActive(false);
        OnIntroSequenceDone();
    }
    #endregion
}
