using UnityEngine;

/// <summary>
/// A state of the main menu: its view is shown while the state runs.
/// </summary>
public class MenuState : MonoBehaviour
{
    [SerializeField] protected GameObject m_View = null;

    public virtual void OnBegin()
    {
        m_View.SetActive(true);
    }

    public virtual void OnEnd()
    {
        m_View.SetActive(false);
    }
}
