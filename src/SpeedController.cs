using DG.Tweening;
using UnityEngine;

/// <summary>
/// Holds the run's speed multiplier and eases it to a target.
/// </summary>
public class SpeedController : MonoBehaviour
{
    #region members
    [SerializeField] protected float m_SpeedMultiplier = 1f;

    protected Tweener m_SpeedTweener;

    protected static SpeedController m_Instance = null;
    #endregion

    #region properties
    public static SpeedController Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<SpeedController>();
            }
            return m_Instance;
        }
    }

    public float SpeedMultiplier
    {
        get { return m_SpeedMultiplier; }
    }
    #endregion

    #region methods
    /// <summary>
    /// Eases the multiplier to target over duration seconds; instant (or a zero duration) sets it
    /// at once. A new call replaces a running ease.
    /// </summary>
    public void SetSpeedMultiplier(float target, float duration, Ease ease, bool instant)
    {
        if (m_SpeedTweener != null)
        {
            m_SpeedTweener.Kill();
        }

        if (instant || duration <= 0f)
        {
            m_SpeedMultiplier = target;
            return;
        }

        m_SpeedTweener = DOTween.To(() => m_SpeedMultiplier, x => m_SpeedMultiplier = x, target, duration).SetEase(ease).OnKill(
            () =>
            {
                m_SpeedTweener = null;
            });
    }
    #endregion
}
