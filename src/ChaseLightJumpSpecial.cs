/*
 * Keeps a particle system stopped until StartSpecial, then each frame places it at the anchor plus
 * a fixed offset until StopSpecial stops it again.
 */
using UnityEngine;

public class ChaseLightJumpSpecial : BaseSpecial
{
    [SerializeField]
    private ParticleSystem m_ParticleSystem = null;
    [SerializeField]
    private float m_Offset = -25.0f;
    private bool m_IsActivated = false;

    // Use this for initialization
    void Awake()
    {
        m_ParticleSystem.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_IsActivated)
        {
            return;
        }

        // With the default offset of -25, the system sits 25 units left of the anchor and 20 units
        // further along z.
        m_ParticleSystem.transform.position = m_Anchor.position + new Vector3(m_Offset, 0.0f, 20.0f);
    }

    public override void StartSpecial(Transform anchor)
    {
        base.StartSpecial(anchor);
        m_IsActivated = true;

        m_ParticleSystem.Play();
    }

    public override void StopSpecial()
    {
        base.StopSpecial();
        m_IsActivated = false;

        m_ParticleSystem.Stop();
    }
}
