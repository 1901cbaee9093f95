using UnityEngine;
using CoroutineUtils;

/// <summary>
/// An special used for the optimus prime jump
/// </summary>
public class OptimusWingBladeJumpSpecial : BaseSpecial
{
    [SerializeField]
    private ParticleSystem m_ParticleSystem = null;
    [SerializeField]
    private Vector3 m_PositionOffset = new Vector3();
    [SerializeField]
    private float m_StartDelay = 0.5f;
    private bool m_IsActivated = false;

    private void Awake()
    {
        m_ParticleSystem.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        if( !m_IsActivated )
        {
            return;
        }

        // Follows the anchor every frame, offset by m_PositionOffset, only while the special is
        // active.
        m_ParticleSystem.transform.position = m_Anchor.position + m_PositionOffset;
    }

    public override void StartSpecial(Transform anchor)
    {
        base.StartSpecial(anchor);
        m_IsActivated = true;

        // Particles start m_StartDelay seconds after the call (0.5 by default), while Update
        // tracks the anchor straight away.
        CoroutineRunner.DelayedInvokation(RunSpecialLogic, m_StartDelay);
    }

    public override void StopSpecial()
    {
        base.StopSpecial();
        m_IsActivated = false;

        // A delayed start still pending when this runs finds the special stopped and plays nothing.
        m_ParticleSystem.Stop();
    }

    // Logic
    private void RunSpecialLogic()
    {
        if (m_IsActivated)
            m_ParticleSystem.Play();
    }
}
