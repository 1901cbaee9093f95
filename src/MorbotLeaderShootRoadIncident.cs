/*
 * A road obstacle whose hide-on-impact objects stay hidden until a projectile arrives.
 * SpawnProjectile flies the projectile from the given start position to this obstacle in 0.5 s. On
 * arrival, ActivateIncident shows those objects.
 */
using UnityEngine;

public class MorbotLeaderShootRoadIncident : Incident
{
    #region MEMBERS
    [Header("Projectile Related Components")]
    [SerializeField] private IncidentProjectile m_IncidentProjectile = null;

    private const float DEFAULT_PROJECTILE_ARRIVAL_TIME = 0.5f;
    #endregion

    #region PUBLIC
    public void SpawnProjectile(Vector3 projectileStartPosition)
    {
        m_IncidentProjectile.MoveTo(projectileStartPosition, transform, DEFAULT_PROJECTILE_ARRIVAL_TIME);
        m_IncidentProjectile.m_OnMovementDoneDelegate = ActivateIncident;
    }
    #endregion

    #region OVERRIDE
    protected override void InitVisual()
    {
        base.InitVisual();

        for (int i = 0; i < m_ObjectsToHideOnImpact.Count; i++)
            m_ObjectsToHideOnImpact[i].SetActive(false);
    }
    #endregion

    #region PROTECTED
    protected virtual void ActivateIncident()
    {
        // Cleared on arrival, so later movements of the same projectile do not run this again.
        m_IncidentProjectile.m_OnMovementDoneDelegate = null;

        for (int i = 0; i < m_ObjectsToHideOnImpact.Count; i++)
            m_ObjectsToHideOnImpact[i].SetActive(true);
    }
    #endregion
}
