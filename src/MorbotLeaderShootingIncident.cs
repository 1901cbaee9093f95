/*
 * Runs an incident that stays put after Init while its target hint plays in the lane.
 * LaunchProjectile sends the projectile from a given point to the hint, and the projectile's
 * movement-done callback turns the incident live: the hint stops, the collider turns on, movement
 * starts and the camera shakes. Init must run first, since it sets up the lane and the hint.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MorbotLeaderShootingIncident : Incident
{
    #region Constants
    private const float DEFAULT_PROJECTILE_ARRIVAL_TIME = 0.5f;
    #endregion

    #region Private Variables
    [Header("Target Sprite Parameters")]
    [SerializeField] protected TargetHint m_TargetHint;

    [Header("Incident Projectile Parameters")]
    [SerializeField] protected IncidentProjectile m_IncidentProjectile;

    #endregion

    #region Core Functions
    public override void Init(float rightScreenEdge, float leftScreenEdge, float speedMultiplier, bool moveOnInit = true, GameEnums.eLane defaultLane = GameEnums.eLane.NONE)
    {
        base.Init(rightScreenEdge, leftScreenEdge, speedMultiplier, moveOnInit, defaultLane);
        m_Move = false;
        m_TargetHint.Initialize(m_Lane.LaneType);
        if (m_IncidentProjectile != null)
        {
            // Shifts the projectile 9999 units on x and y, out of play until LaunchProjectile sets
            // its position.
            m_IncidentProjectile.gameObject.transform.position += new Vector3(9999, 9999);
        }
    }

    public override void OnCharacterChangedLane(GameEnums.eLane activatedLaneType)
    {
        //Override this function to avoid doing anything in particular when we change lanes.
    }

    public virtual void SetIncidentWarningDuration(float duration)
    {
        m_TargetHint.PlayHint(duration);
    }

    public virtual void LaunchProjectile(Vector3 projectileStartPosition)
    {
        m_IncidentProjectile.transform.position = projectileStartPosition;
        m_IncidentProjectile.MoveTo(projectileStartPosition, m_TargetHint.transform, DEFAULT_PROJECTILE_ARRIVAL_TIME);
        // OnProjectileHit removes this handler again, so each launch yields one callback.
        m_IncidentProjectile.m_OnMovementDoneDelegate += OnProjectileHit;
    }

    protected override void PlaceOnLane(GameEnums.eLane defaultLane)
    {
        // The caller's lane is discarded; base placement always gets NONE.
        defaultLane = GameEnums.eLane.NONE;
        base.PlaceOnLane(defaultLane);
        // Stays off until the projectile lands, so the character can't collide earlier.
        m_Collider.enabled = false;
    }

    protected override void SetStartPosition()
    {
        transform.parent = m_Lane.transform;

        float xCoord = m_Lane.CharacterAnchor.position.x;
        float yCoord = m_Lane.CharacterAnchor.localPosition.y + POSITION_OFFSET_FROM_CHARACTER_ANCHOR.y;
        float zCoord = m_Lane.CharacterAnchor.localPosition.z + POSITION_OFFSET_FROM_CHARACTER_ANCHOR.z;
        // Takes world x from the anchor, then adds the offset in local space; e.g. anchor x 3 and
        // offset x 0.5 give local x 0.5 more than the converted x 3.
        transform.position = new Vector3(xCoord, 0, 0);
        transform.localPosition = new Vector3(transform.localPosition.x + POSITION_OFFSET_FROM_CHARACTER_ANCHOR.x, yCoord, zCoord);
    }

    protected override void SelfDestroy(bool characterHit)
    {
        base.SelfDestroy(characterHit);
    }

    private void OnProjectileHit()
    {
        m_IncidentProjectile.m_OnMovementDoneDelegate -= OnProjectileHit;
        m_TargetHint.StopHint();
        m_Collider.enabled = true;
        m_Move = true;
        MiniGameCameraHandler.Instance.ShakeCamera(m_Duration, m_Strength, 1, Ease.OutQuart);
    }
    
    #endregion
}
