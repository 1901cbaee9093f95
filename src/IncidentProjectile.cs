using System;
using UnityEngine;

/// <summary>
/// A shot flying from a start point onto a target in a set time; the target may move meanwhile.
/// m_OnMovementDoneDelegate fires on arrival.
/// </summary>
public class IncidentProjectile : MonoBehaviour
{
    #region MEMBERS
    public Action m_OnMovementDoneDelegate;

    private Vector3 m_StartPosition;
    private Transform m_Target;
    private float m_Duration;
    private float m_ElapsedTime;
    private bool m_IsMoving = false;
    #endregion

    #region MONOBEHAVIOUR
    private void Update()
    {
        if (!m_IsMoving)
        {
            return;
        }

        m_ElapsedTime += Time.deltaTime;
        float ratio = (m_Duration > 0f) ? Mathf.Clamp01(m_ElapsedTime / m_Duration) : 1f;
        transform.position = m_StartPosition + (m_Target.position - m_StartPosition) * ratio;

        if (ratio >= 1f)
        {
            m_IsMoving = false;
            // Called through a copy: the handlers clear or unsubscribe themselves meanwhile.
            Action onMovementDone = m_OnMovementDoneDelegate;
            if (onMovementDone != null)
            {
                onMovementDone();
            }
        }
    }
    #endregion

    #region PUBLIC
    public void MoveTo(Vector3 startPosition, Transform target, float duration)
    {
        m_StartPosition = startPosition;
        m_Target = target;
        m_Duration = duration;
        m_ElapsedTime = 0f;
        transform.position = startPosition;
        m_IsMoving = true;
    }
    #endregion
}
