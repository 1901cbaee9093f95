using UnityEngine;

/// <summary>
/// Base of the bots' special effects. StartSpecial keeps the anchor the effect is placed on or
/// follows; StopSpecial ends the special and lets the anchor go.
/// </summary>
public class BaseSpecial : MonoBehaviour
{
    protected Transform m_Anchor;

    public virtual void StartSpecial(Transform anchor = null)
    {
        m_Anchor = anchor;
    }

    public virtual void StopSpecial()
    {
        m_Anchor = null;
    }
}
