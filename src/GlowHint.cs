using TelraTia.RuntimeComponents;
using UnityEngine;

/// <summary>
/// Shows a glow object while the hint runs; stopping the hint hides it.
/// </summary>
public class GlowHint : BaseHint
{
    [Header("VFX")]
    [SerializeField]
    protected GameObject m_GlowObject;

    public override void StopHint()
    {
        m_GlowObject.SetActive(false);

        base.StopHint();
    }

    protected override void InitializeHint()
    {
        base.InitializeHint();

        // The glow starts hidden, and only StartHintBehaviour shows it.
        m_GlowObject.SetActive(false);
    }

    protected override void StartHintBehaviour()
    {
        base.StartHintBehaviour();

        m_GlowObject.SetActive(true);
    }
}
