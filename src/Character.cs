using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A playable bot. It runs in one of its states (its first on waking), on a lane it changes on
/// demand, jumps on the action button, and loses a life per obstacle hit, after which it is
/// invincible for a moment.
/// </summary>
public class Character : MonoBehaviour
{
    #region members
    [SerializeField] protected GameEnums.eCharacters m_CharacterId = GameEnums.eCharacters.NONE;
    [SerializeField] protected List<CharacterState> m_States = new List<CharacterState>();

    [SerializeField] protected float m_InvincibilityDuration = 1.5f;
    [SerializeField] protected float m_LaneChangeDuration = 0.25f;
    [SerializeField] protected float m_JumpHeight = 300f;
    [SerializeField] protected float m_JumpDuration = 0.8f;
    [SerializeField] protected AnimationDataController m_AnimationController = null;
    /// <summary>
    /// The effect of the character's move in special mode.
    /// </summary>
    [SerializeField] protected BaseSpecial m_Special = null;

    protected CharacterState m_CurrentState;
    protected int m_LivesLeft = GameConstants.CHARACTER_MAX_LIVES;
    protected bool m_IsInvincible = false;
    protected Timer m_InvincibilityTimer;
    protected Lane m_CurrentLane;
    protected Lane m_NextLane;
    #endregion

    #region properties
    public GameEnums.eCharacters CharacterId
    {
        get { return m_CharacterId; }
    }

    public CharacterState CurrentState
    {
        get { return m_CurrentState; }
    }

    public CharacterState CharacterState
    {
        get { return m_CurrentState; }
    }

    public int LivesLeft
    {
        get { return m_LivesLeft; }
    }

    public bool IsInvincible
    {
        get { return m_IsInvincible; }
    }

    public Lane CurrentLane
    {
        get { return m_CurrentLane; }
    }

    /// <summary>
    /// The lane the character is moving to, or its lane when it is not changing lanes.
    /// </summary>
    public Lane NextLane
    {
        get { return m_NextLane; }
    }

    public BotShadowController BotShadowController { get; set; }

    public CharacterAnchors CharacterAnchors
    {
        get { return GetComponent<CharacterAnchors>(); }
    }

    public AnimationDataController AnimationController
    {
        get { return m_AnimationController; }
    }
    #endregion

    #region MONOBEHAVIOUR
    protected virtual void Awake()
    {
        m_InvincibilityTimer = new Timer(m_InvincibilityDuration);
        m_InvincibilityTimer.m_OnDone = OnInvincibilityDone;

        if (CharacterAnchors != null)
        {
            CharacterAnchors.UpdateCharacterAnchor();
        }

        for (int i = 0; i < m_States.Count; i++)
        {
            m_States[i].Init(this);
        }

        if (m_States.Count > 0)
        {
            ChangeState(m_States[0].StateId);
        }
    }

    protected virtual void Update()
    {
        m_InvincibilityTimer.Update();
    }
    #endregion

    #region methods
    /// <summary>
    /// Ends the current state and begins the one with that id (none such: nothing changes).
    /// </summary>
    public void ChangeState(string stateId)
    {
        CharacterState next = m_States.Find(state => state.StateId == stateId);
        if (next == null)
        {
            return;
        }

        if (m_CurrentState != null)
        {
            m_CurrentState.OnEnd();
        }
        m_CurrentState = next;
        m_CurrentState.OnBegin();
    }

    /// <summary>
    /// Puts the character on a lane at once.
    /// </summary>
    public void PlaceOnLane(Lane lane)
    {
        m_CurrentLane = lane;
        m_NextLane = lane;
        Vector3 position = transform.position;
        transform.position = new Vector3(position.x, lane.CharacterAnchor.position.y, position.z);
    }

    public virtual void OnObstacleHitted(string obstacleName, string analyticsLabel)
    {
        if (m_IsInvincible || m_LivesLeft <= 0)
        {
            return;
        }

        m_LivesLeft--;
        m_IsInvincible = true;
        m_InvincibilityTimer.Start();
        GameUI.Instance.UpdateMission(0f, m_LivesLeft, null);
    }

    /// <summary>
    /// Moves to the other lane; the obstacles of that lane can hit the character from the start
    /// of the move. Not while jumping: the jump lands at the height it took off from.
    /// </summary>
    public void OnChangeLane()
    {
        if (m_CurrentLane != m_NextLane || m_CurrentState.CurrentSubState.StateId == eCharacterSubStateId.JUMPING)
        {
            return;
        }

        GameEnums.eLane laneType = (m_CurrentLane.LaneType == GameEnums.eLane.TOP) ? GameEnums.eLane.BOTTOM : GameEnums.eLane.TOP;
        m_NextLane = GamePlayContext.Instance.GetLane(laneType);
        SequenceController.Instance.OnCharacterChangedLane(laneType);

        transform.DOMoveY(m_NextLane.CharacterAnchor.position.y, m_LaneChangeDuration).SetEase(Ease.OutQuad).OnComplete(
            () =>
            {
                m_CurrentLane = m_NextLane;
            });
    }

    /// <summary>
    /// Jumps while running on a lane.
    /// </summary>
    public void OnActionPress()
    {
        if (m_CurrentState == null || m_CurrentState.CurrentSubState == null
            || m_CurrentState.CurrentSubState.StateId != eCharacterSubStateId.RUNNING
            || m_CurrentLane != m_NextLane)
        {
            return;
        }

        m_CurrentState.SetSubState(eCharacterSubStateId.JUMPING);
        // In special mode the jump is the special move: its effect runs from the special power
        // anchor until the character lands.
        BaseSpecial special = (m_CurrentState.StateId == eCharacterStateId.SPECIAL_MODE) ? m_Special : null;
        if (special != null)
        {
            special.StartSpecial(CharacterAnchors.SpecialPowerAnchor);
        }
        float ground = transform.position.y;
        Sequence jump = DOTween.Sequence();
        jump.Append(transform.DOMoveY(ground + m_JumpHeight, m_JumpDuration / 2f).SetEase(Ease.OutQuad));
        jump.Append(transform.DOMoveY(ground, m_JumpDuration / 2f).SetEase(Ease.InQuad));
        jump.OnComplete(
            () =>
            {
                m_CurrentState.SetSubState(eCharacterSubStateId.RUNNING);
                if (special != null)
                {
                    special.StopSpecial();
                }
            });
    }

    protected void OnInvincibilityDone()
    {
        m_IsInvincible = false;
    }
    #endregion
}
