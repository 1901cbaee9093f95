/*
 * Runs a pooled obstacle that rides on a lane and slides left each frame. Awake hides it. Init
 * activates it, parents it to a lane near that lane's character anchor and resets its visuals. If
 * a synced partner is set, Init also starts it on the other lane at the same x. The collider is
 * enabled only while the obstacle's lane is the character's current or next lane, and
 * OnCharacterChangedLane keeps that in step. A player or projectile hit runs SelfDestroy, which
 * plays the Impact, swaps the visible objects and shakes the camera. OnOutOfScreen returns the
 * obstacle to the pool: it is marked available, reparented, parked far off screen and deactivated.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class Incident : MovingObject
{
    #region MEMBERS
    [TypeSafeEnum(typeof(eSpecialEventIncidents))]
    public string m_SpecialEventIncidentId;

    [SerializeField] protected Collider2D m_Collider    = null;
    [SerializeField] protected Impact     m_Impact      = null;

    [SerializeField]
    protected float m_SpawnXOffset = -1f;

    [SerializeField]
    protected List<GameObject> m_ObjectsToHideOnImpact = new List<GameObject>();

    [SerializeField]
    protected List<GameObject> m_ObjectsToShowOnImpactOnCharacter = new List<GameObject>();

    [SerializeField]
    protected List<GameObject> m_ObjectsToShowOnImpactOnOtherThanCharacter = new List<GameObject>();

    [SerializeField]
    protected List<ParticleSystem> m_ParticleSystemsToHideOnImpact = new List<ParticleSystem>();

    [Header("Screen Shake")]
    [SerializeField] protected float m_Duration = 0.3f;
    [SerializeField] protected float m_Strength = 15f;
    [SerializeField] protected Ease m_Ease = Ease.OutQuart;

    protected readonly Vector3 POSITION_OFFSET_FROM_CHARACTER_ANCHOR = new Vector3(0, 0, -5);

    /// <summary>
    /// True while the obstacle sits in the pool. Init clears it and OnOutOfScreen sets it again.
    /// </summary>
    protected bool m_IsAvailable = true;
    /// <summary>
    /// Set by SelfDestroy and cleared by Init. It stops lane changes from re-enabling the collider
    /// of an obstacle that was already hit.
    /// </summary>
    protected bool m_IsDestroyed = false;
    protected Lane m_Lane = null;
    /// <summary>
    /// The parent before the obstacle was attached to a lane, restored when it leaves the screen.
    /// </summary>
    protected Transform m_InitialParent = null;
    protected float m_SpawnXOffsetBasedOnLastIncident = 0;
    protected SpecialEventMultipleIncidents.IncidentData m_IncidentData;
    protected Incident m_SyncedIncident;
    #endregion

    #region PROPERTIES
    public bool IsAvailable
    {
        get { return m_IsAvailable; }
        set { m_IsAvailable = value; }
    }

    public GameEnums.eLane LaneType
    {
        // Reads m_Lane, which is only assigned once PlaceOnLane has run during Init.
        get { return m_Lane.LaneType; }
    }

    public float SpawnXOffsetBasedOnLastOffset
    {
        get { return m_SpawnXOffsetBasedOnLastIncident; }
        set { m_SpawnXOffsetBasedOnLastIncident = value; }
    }

    public float SpawnXOffset
    {
        get { return m_SpawnXOffset; }
    }

    public SpecialEventMultipleIncidents.IncidentData IncidentData
    {
        get { return m_IncidentData; }
        set { m_IncidentData = value; }
    }

    public Incident SyncedIncident
    {
        get { return m_SyncedIncident; }
        set { m_SyncedIncident = value; }
    }
    #endregion

    #region MONOBEHAIVIOUR
    protected virtual void Awake()
    {
        gameObject.SetActive(false);
        // -1 acts as "not set in the inspector" and is replaced by half the width. For example, a
        // Width of 4 gives an offset of 2.
        if (m_SpawnXOffset == -1)
            m_SpawnXOffset = Width / 2;
    }

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        // A player hit counts only when the player's current or next lane is this lane, the
        // character is not invincible and its sub-state is not TRANSFORMING. Otherwise the checks
        // fall through to the tags below.
        if (collider.CompareTag("Player") && GamePlayContext.Instance.GetCurrentOrNextLane() == m_Lane && !GamePlayContext.Instance.CurrentCharacter.IsInvincible && GamePlayContext.Instance.CurrentCharacter.CurrentState.CurrentSubState.StateId != eCharacterSubStateId.TRANSFORMING)
        {
            GameEnums.eLevel level = SingletonComponent<DisasterManager>.Instance.CurrentLevelData.CityType; //ONLY FOR ANALYTIC
            int current = GamePlayContext.Instance.CurrentCharacterIndex + 1;
            int max = GamePlayContext.Instance.Characters.Count;

            // Reports the hit with a label built from the level, the 1-based character index and
            // the character count. For example, index 1 of 3 characters gives the level name
            // followed by _Bot_2_on_3.
            GamePlayContext.Instance.CurrentCharacter.OnObstacleHitted(name, level.ToString() + "_Bot_" + current + "_on_" + max);

            SelfDestroy(true);
        }
        else if (collider.CompareTag("Projectile"))
        {
            // A projectile destroys the obstacle with characterHit false, so the objects for
            // other-than-character impacts are shown.
            SelfDestroy(false);
        }
        else if (collider.CompareTag("Trigger"))
        {
            GameEnums.eLevel level = SingletonComponent<DisasterManager>.Instance.CurrentLevelData.CityType; //ONLY FOR ANALYTIC
            int current = GamePlayContext.Instance.CurrentCharacterIndex + 1;
            int max = GamePlayContext.Instance.Characters.Count;

            // A Trigger contact reports the same hit as a player contact but does not call
            // SelfDestroy, so the obstacle stays intact.
            GamePlayContext.Instance.CurrentCharacter.OnObstacleHitted(name, level.ToString() + "_Bot_" + current + "_on_" + max);
        }
    }
    #endregion

    #region OVERRIDE
    public override void Init(float rightScreenEdge, float leftScreenEdge, float speedMultiplier, bool moveOnInit = true, GameEnums.eLane defaultLane = GameEnums.eLane.NONE)
    {
        base.Init(rightScreenEdge, leftScreenEdge, speedMultiplier, moveOnInit, defaultLane);

        // Taken from the pool: marked as in use and not destroyed before it is shown.
        m_IsAvailable = false;
        m_IsDestroyed = false;

        gameObject.SetActive(true);

        PlaceOnLane(defaultLane);

        InitVisual();

        if (m_SyncedIncident != null)
        {
            // The partner goes to the opposite lane: TOP maps to BOTTOM, and every other lane maps
            // to TOP.
            GameEnums.eLane newLane = (m_Lane.LaneType == GameEnums.eLane.TOP) ? GameEnums.eLane.BOTTOM : GameEnums.eLane.TOP;
            m_SyncedIncident.Init(rightScreenEdge, leftScreenEdge, speedMultiplier, moveOnInit, newLane);
            // Lines the partner up on this obstacle's world x while keeping the y and z its own
            // lane gave it.
            m_SyncedIncident.transform.position = new Vector3(transform.position.x, m_SyncedIncident.transform.position.y, m_SyncedIncident.transform.position.z);
        }
    }

    protected override void UpdatePosition()
    {
        base.UpdatePosition();

        Vector3 pos = transform.localPosition;
        // Moves left in the lane's local space. For example, a speed of 10 at a deltaTime of 0.02
        // moves it 0.2 units per frame.
        pos.x -= (MovementSpeed * Time.deltaTime);
        transform.localPosition = pos;
    }

    public override void StartMovement()
    {
        base.StartMovement();

        // The partner starts and stops together with this obstacle, so the pair stays aligned on
        // x.
        if (m_SyncedIncident != null)
            m_SyncedIncident.StartMovement();
    }

    public override void StopMovement()
    {
        base.StopMovement();

        if (m_SyncedIncident != null)
            m_SyncedIncident.StopMovement();
    }
    #endregion

    #region PUBLIC
    public virtual void ActivateCollider()
    {
        if (m_Collider != null)
        {
            m_Collider.enabled = true;
        }
    }

    public virtual void DeactivateCollider()
    {
        if (m_Collider != null)
        {
            m_Collider.enabled = false;
        }
    }

    public virtual void OnCharacterChangedLane(GameEnums.eLane activatedLaneType)
    {
        if (m_Lane != null && m_Collider != null && !m_IsDestroyed)
        {
            // Enables the collider only on the lane the character moved to, so obstacles on other
            // lanes cannot be hit.
            m_Collider.enabled = (m_Lane.LaneType == activatedLaneType);
        }
    }
    #endregion

    #region PROTECTED
    protected virtual void PlaceOnLane(GameEnums.eLane defaultLane)
    {
        // NONE means the lane the character is currently on or moving to.
        if (defaultLane == GameEnums.eLane.NONE)
            m_Lane = GamePlayContext.Instance.GetCurrentOrNextLane();
        else
            m_Lane = GamePlayContext.Instance.GetLane(defaultLane);

        // Recorded before SetStartPosition reparents the obstacle under the lane.
        m_InitialParent = transform.parent;

        SetStartPosition();

        if (m_Collider != null)
        {
            m_Collider.enabled = (GamePlayContext.Instance.GetCurrentOrNextLane() == m_Lane);
        }
    }

    protected virtual void SetStartPosition()
    {
        transform.parent = m_Lane.transform;

        // x is a world coordinate just past the right screen edge. For example, an edge of 10 with
        // an offset of 2 spawns at x 12.
        float x = m_RightScreenEdge + m_SpawnXOffset;
        float y = m_Lane.CharacterAnchor.localPosition.y + POSITION_OFFSET_FROM_CHARACTER_ANCHOR.y;
        float z = m_Lane.CharacterAnchor.localPosition.z + POSITION_OFFSET_FROM_CHARACTER_ANCHOR.z;

        // The world position is set first so that the localPosition read next holds the spawn x
        // converted into lane space. y and z are then set relative to the lane's character anchor,
        // with z at -5.
        transform.position = new Vector3(x, 0, 0);
        transform.localPosition = new Vector3(transform.localPosition.x + POSITION_OFFSET_FROM_CHARACTER_ANCHOR.x, y, z);
    }

    /// <summary>
    /// Reverses every visual change SelfDestroy makes, so a pooled obstacle looks fresh on reuse.
    /// </summary>
    protected virtual void InitVisual()
    {
        if (m_Impact != null)
            m_Impact.Init();

        for (int i = 0; i < m_ObjectsToHideOnImpact.Count; i++)
        {
            m_ObjectsToHideOnImpact[i].SetActive(true);
        }

        for (int i = 0; i < m_ObjectsToShowOnImpactOnCharacter.Count; i++)
        {
            m_ObjectsToShowOnImpactOnCharacter[i].SetActive(false);
        }

        for (int i = 0; i < m_ObjectsToShowOnImpactOnOtherThanCharacter.Count; i++)
        {
            m_ObjectsToShowOnImpactOnOtherThanCharacter[i].SetActive(false);
        }

        for (int i = 0; i < m_ParticleSystemsToHideOnImpact.Count; i++)
        {
            m_ParticleSystemsToHideOnImpact[i].Play();
        }
    }

    protected override void OnOutOfScreen()
    {
        base.OnOutOfScreen();

        m_IsAvailable = true;
        transform.parent = m_InitialParent;
        m_Move = false;
        // Parks the pooled obstacle at x 9999, far from the play area, before it is deactivated.
        transform.position = new Vector3(9999, 0, 0);

        gameObject.SetActive(false);

        if (m_SyncedIncident != null)
        {
            // Drops the link to the partner, so a later Init only pairs it again if a new partner
            // is assigned.
            m_SyncedIncident = null;
        }
    }

    protected virtual void SelfDestroy(bool characterHit)
    {
        // Set before anything else, so an OnCharacterChangedLane arriving afterwards leaves the
        // collider off.
        m_IsDestroyed = true;

        DeactivateCollider();

        if (m_Impact != null)
            m_Impact.Play();

        for (int i = 0; i < m_ObjectsToHideOnImpact.Count; i++)
        {
            m_ObjectsToHideOnImpact[i].SetActive(false);
        }

        // Only one of the two show lists is used: the character list for a player hit, and the
        // other list for a projectile hit.
        if (characterHit)
        {
            for (int i = 0; i < m_ObjectsToShowOnImpactOnCharacter.Count; i++)
            {
                m_ObjectsToShowOnImpactOnCharacter[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < m_ObjectsToShowOnImpactOnOtherThanCharacter.Count; i++)
            {
                m_ObjectsToShowOnImpactOnOtherThanCharacter[i].SetActive(true);
            }
        }

        for (int i = 0; i < m_ParticleSystemsToHideOnImpact.Count; i++)
        {
            m_ParticleSystemsToHideOnImpact[i].Stop();
        }

        // The 1 passed here is the shake's vibrato.
        MiniGameCameraHandler.Instance.ShakeCamera(m_Duration, m_Strength, 1, m_Ease);
    }
    #endregion
}
