using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The level's scene singleton. Init loads the mission, keeps the sequences of the difficulty
/// ProgressionTracker gives for this attempt, sets the sequence pools and the sequence controller
/// going and runs the states in turn: intro, play, outro. It holds the two lanes and the level's
/// characters, one playing at a time; each accomplished objective brings the next character, and
/// after the last one the outro ends the level.
/// </summary>
public abstract class GamePlayContext : MonoBehaviour
{
    #region members
    [SerializeField] protected Lane m_TopLane = null;
    [SerializeField] protected Lane m_BottomLane = null;
    [SerializeField] protected List<Character> m_Characters = new List<Character>();
    [SerializeField] protected IntroPanelController m_IntroPanelController = null;
    /// <summary>
    /// The backdrop's layers (clouds, far city), set moving between the screen edges by Init, at
    /// the level's speed multiplier.
    /// </summary>
    [SerializeField] protected List<MovingObjectController> m_BackgroundControllers = new List<MovingObjectController>();

    [SerializeField] protected GamePlayIntroState m_IntroState = null;
    [SerializeField] protected GamePlayState m_PlayState = null;
    [SerializeField] protected GamePlayOutroState m_OutroState = null;

    /// <summary>
    /// A character comes in from this far left of its run position.
    /// </summary>
    [SerializeField] protected float m_CharacterEntryDistance = 800f;
    [SerializeField] protected float m_CharacterEntryDuration = 1f;

    protected Mission m_ActiveMission;
    protected bool m_IsSpecialEventAutorized = true;
    protected GamePlayBaseState m_CurrentState;
    protected int m_CurrentCharacterIndex = 0;

    protected static GamePlayContext m_Instance = null;
    #endregion

    #region properties
    public static GamePlayContext Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<GamePlayContext>();
            }
            return m_Instance;
        }
    }

    public Mission ActiveMission
    {
        get { return m_ActiveMission; }
    }

    public GamePlayBaseState CurrentState
    {
        get { return m_CurrentState; }
    }

    public List<Character> Characters
    {
        get { return m_Characters; }
    }

    public int CurrentCharacterIndex
    {
        get { return m_CurrentCharacterIndex; }
    }

    public Character CurrentCharacter
    {
        get { return m_CurrentCharacterIndex < m_Characters.Count ? m_Characters[m_CurrentCharacterIndex] : null; }
    }

    public GameEnums.eLevel CurrentLevel
    {
        get { return DisasterManager.Instance.CurrentLevelData.CityType; }
    }

    public IntroPanelController IntroPanelController
    {
        get { return m_IntroPanelController; }
    }
    #endregion

    #region MONOBEHAVIOUR
    protected virtual void Start()
    {
        Init();
    }

    protected virtual void Update()
    {
        for (int i = 0; i < m_BackgroundControllers.Count; i++)
        {
            m_BackgroundControllers[i].SpeedMultiplier = SequenceController.Instance.SpeedMultiplier;
        }

        if (m_CurrentState == m_IntroState && m_IntroState.IsDone)
        {
            ChangeState(m_PlayState);
        }
    }
    #endregion

    #region methods
    public virtual void Init()
    {
        LoadMission();
        CurrentLevelData levelData = DisasterManager.Instance.CurrentLevelData;
        ProgressionTracker.TrackAttempt(levelData.CityType, levelData.CurrentMissionIndex);
        m_ActiveMission.SetDifficulty(ProgressionTracker.GetDifficulty(levelData.CityType, levelData.CurrentMissionIndex));

        float rightScreenEdge = MiniGameCameraHandler.Instance.GetCameraEdgeOnMaxZoomOut(MiniGameCameraHandler.eCameraLimit.RIGHT, true);
        float leftScreenEdge = MiniGameCameraHandler.Instance.GetCameraEdgeOnMaxZoomOut(MiniGameCameraHandler.eCameraLimit.LEFT, true);
        SequencePoolController.Instance.Init(m_ActiveMission.SequenceDatas.ToArray());
        SequenceController.Instance.Init(m_ActiveMission, rightScreenEdge, leftScreenEdge);
        for (int i = 0; i < m_BackgroundControllers.Count; i++)
        {
            m_BackgroundControllers[i].Init(rightScreenEdge, leftScreenEdge, SequenceController.Instance.SpeedMultiplier);
        }

        for (int i = 0; i < m_Characters.Count; i++)
        {
            m_Characters[i].gameObject.SetActive(false);
        }

        m_CurrentCharacterIndex = 0;
        ChangeState(m_IntroState);
    }

    public Lane GetLane(GameEnums.eLane lane)
    {
        return (lane == GameEnums.eLane.BOTTOM) ? m_BottomLane : m_TopLane;
    }

    /// <summary>
    /// The lane the character is on, or moving to.
    /// </summary>
    public Lane GetCurrentOrNextLane()
    {
        return CurrentCharacter.NextLane;
    }

    /// <summary>
    /// Shows the character on the current lane (the top one at first) and runs it in from the
    /// left to its lane's anchor; onArrived runs once it is there. The run in moves it along x
    /// only, so a lane change on the way keeps its height.
    /// </summary>
    public void BringCharacterIn(Character character, Action onArrived)
    {
        Lane lane = (m_CurrentCharacterIndex > 0) ? m_Characters[m_CurrentCharacterIndex - 1].NextLane : m_TopLane;
        Vector3 anchor = lane.CharacterAnchor.position;
        character.transform.position = new Vector3(anchor.x - m_CharacterEntryDistance, anchor.y, anchor.z);
        character.gameObject.SetActive(true);
        character.PlaceOnLane(lane);
        character.transform.DOMoveX(anchor.x, m_CharacterEntryDuration).SetEase(Ease.OutQuad).OnComplete(
            () =>
            {
                onArrived.SafeInvoke();
            });
    }

    /// <summary>
    /// The current character leaves and the next one runs in; the shadow and the HUD follow the
    /// new one.
    /// </summary>
    public virtual void ProgressToNextCharacter(Action progressionCompleteCallback)
    {
        Character previous = CurrentCharacter;
        m_CurrentCharacterIndex++;
        previous.gameObject.SetActive(false);

        if (previous.BotShadowController != null)
        {
            previous.BotShadowController.Init();
        }
        GameUI.Instance.SwitchCharacter(CurrentCharacter);
        BringCharacterIn(CurrentCharacter, progressionCompleteCallback);
    }

    /// <summary>
    /// A saved civilian stops being a target and its hint goes.
    /// </summary>
    public virtual void OnCivilianSaved(CivilianContext civilianContext)
    {
        civilianContext.DeactivateCollider();
        civilianContext.HideHint(false);
    }

    /// <summary>
    /// Loads the level's mission into m_ActiveMission.
    /// </summary>
    protected abstract void LoadMission();

    /// <summary>
    /// The next character takes over, or after the last one the outro begins.
    /// </summary>
    protected void OnCharacterObjectiveAccomplished()
    {
        if (m_CurrentCharacterIndex < m_Characters.Count - 1)
        {
            ProgressToNextCharacter(null);
        }
        else
        {
            ChangeState(m_OutroState);
        }
    }

    protected void ChangeState(GamePlayBaseState state)
    {
        if (m_CurrentState != null)
        {
            m_CurrentState.OnEnd();
        }

        state.m_OnStateBegin = OnStateBegin;
        state.OnBegin();
    }

    protected void OnStateBegin(GamePlayBaseState state)
    {
        m_CurrentState = state;
    }
    #endregion
}
