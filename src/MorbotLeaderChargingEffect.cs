/*
 * Shows a charging visual and a looping charge sound on a given anchor. Charge parents the visual
 * holder and the particle container to the anchor at a fixed local offset. It then either shows
 * the visual at once at mid scale or grows it from min to max scale over the given duration while
 * the particles run. A pause-aware timer, ticked in Update, stops the particles when that duration
 * ends. StopCharge ends the sound and hides the visual holder. The particle container is not
 * hidden by StopCharge.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;

public class MorbotLeaderChargingEffect : MonoBehaviour
{
    #region MEMBERS
    private const string CHARGING_SFX_TAG = "MorbotChargingSFX";

    [SerializeField] private GameObject         m_VisualHolder             = null;
    [SerializeField] private Transform          m_ParticleContainer        = null;
    [SerializeField] private List<ParticleSystem>   m_ParticleSystems      = null;

    [Header("Size Parameters")]
    [SerializeField] private Vector3 m_ChargingEffectLocalPosition = new Vector3(0, -50, 0);
    [SerializeField] private Vector3 m_ChargingEffectLocalMaxScale = new Vector3(175.0f, 175.0f, 1.0f);
    [SerializeField] private Vector3 m_ChargingEffectLocalMinScale = new Vector3(1.0f, 1.0f, 1.0f);

    [Header("Particle Effects")]
    [SerializeField] private bool m_AutoUpdateParticleLifeTime = true;

    private Timer m_ParticleDurationTimer           = new Timer();

    private Transform       m_Anchor                = null;
    private bool m_IsSFXStarted = false;
    [SerializeField] private bool   m_OverrideShootAnchor = true;
    #endregion

    #region PROPERTIES
    public bool IsActivated
    {
        get
        {
            // Reads false when no visual holder is assigned.
            return (m_VisualHolder != null) ? m_VisualHolder.activeSelf : false;
        }
    }

    public Vector3 ProjectileLaunchPosition
    {
        get
        {
            // When overriding, the local offset is added to the anchor's world position as a
            // world-space vector. For example, an offset of (0, -50, 0) gives a point 50 world
            // units below the anchor, regardless of the anchor's scale. Otherwise the visual
            // holder's position is used, or zero if there is none.
            return (m_Anchor != null && m_OverrideShootAnchor) ? m_Anchor.transform.position + m_ChargingEffectLocalPosition : ((m_VisualHolder != null) ? m_VisualHolder.transform.position : Vector3.zero);
        }
    }
    #endregion

    #region MONOBEHAVIOUR
    private void Awake()
    {
        // Moves the effect under the current view's transform as soon as it wakes.
        transform.parent = FlowManager.Instance.CurrentView.transform;

        if (m_VisualHolder != null)
            m_VisualHolder.SetActive(false);

        // Stops particles without clearing them, so nothing emits before the first Charge.
        StopParticles(false);

        m_ParticleDurationTimer.IsHandlingPauseManager = true;
        // When the timer ends, particles stop emitting but are not cleared, so live particles
        // finish their lifetime.
        m_ParticleDurationTimer.m_OnDone = () => { StopParticles(); };
    }
    private void Update()
    {
        if (m_ParticleDurationTimer != null)
            m_ParticleDurationTimer.Update();
    }
    #endregion

    #region PUBLIC
    public void Charge(Transform anchor, float duration = 0)
    {
        // The flag keeps repeated Charge calls from restarting the looping sound. Only StopCharge
        // resets it.
        if (!m_IsSFXStarted)
        {
            /*                                                              START           LOOP            END    */
            AudioManager.Instance.PlayLoopingSFX(CHARGING_SFX_TAG, "TRR_MB_Charge_START", "TRR_MB_Charge_LOOP", "TRR_MB_Charge_END");
            m_IsSFXStarted = true;
        }
        m_Anchor = anchor;

        if (m_VisualHolder != null)
        {
            m_VisualHolder.SetActive(true);
            m_VisualHolder.transform.SetParent(anchor);
            m_VisualHolder.transform.Reset();
            m_VisualHolder.transform.localPosition = m_ChargingEffectLocalPosition;
        }

        if (m_ParticleContainer != null)
        {
            m_ParticleContainer.gameObject.SetActive(true);
            m_ParticleContainer.SetParent(anchor);
            m_ParticleContainer.Reset();
            m_ParticleContainer.localPosition = m_ChargingEffectLocalPosition;
        }

        // A duration of 0 means no animation: the visual is shown at once midway between min and
        // max, e.g. (175+1)/2 = 88 on x and y, 1 on z, and no particles are started.
        if (duration == 0)
        {
            if (m_VisualHolder != null)
            {
                // With the default scales, the midpoint is (175 + 1) / 2 = 88 on x and y, and 1 on
                // z.
                m_VisualHolder.transform.localScale = (m_ChargingEffectLocalMaxScale + m_ChargingEffectLocalMinScale) / 2.0f;
            }
        }
        else
        {
            if (m_VisualHolder != null)
            {
                m_VisualHolder.transform.localScale = m_ChargingEffectLocalMinScale;
                // Scales linearly from the min scale to the max scale over the full charge
                // duration.
                m_VisualHolder.transform.DOScale(m_ChargingEffectLocalMaxScale, duration);
            }

            PlayParticles(duration);
        }
    }

    public void StopCharge()
    {
        if (m_IsSFXStarted)
        {
            AudioManager.Instance.StopLoopingSFX(CHARGING_SFX_TAG, false);
            m_IsSFXStarted = false;
        }
        if (m_VisualHolder != null)
        {
            m_VisualHolder.SetActive(false);
        }
    }
    #endregion

    #region PARTICLES
    protected void PlayParticles(float duration)
    {
        if (m_ParticleContainer != null)
            m_ParticleContainer.transform.localPosition = m_ChargingEffectLocalPosition;

        for (int i = 0; i < m_ParticleSystems.Count; i++)
        {
            m_ParticleSystems[i].Stop();

            if (m_AutoUpdateParticleLifeTime)
                m_ParticleSystems[i].startLifetime = duration;

            // Rewinds each listed system to time zero and then plays it without touching child
            // systems.
            m_ParticleSystems[i].Simulate(0, false);
            m_ParticleSystems[i].Play(false);
        }

        // Starts the countdown whose completion callback, set in Awake, stops the particles.
        m_ParticleDurationTimer.Start(duration);
    }

    protected void StopParticles(bool clear = false)
    {
        for (int i = 0; i < m_ParticleSystems.Count; i++)
        {
            m_ParticleSystems[i].Stop();

            if (clear)
                m_ParticleSystems[i].Clear();
        }
    }
    #endregion
}
