using UnityEngine;

/// <summary>
/// The menu's scene singleton: it runs one menu state at a time, from its first state on, and
/// holds the settings panel.
/// </summary>
public class MainMenuContext : MonoBehaviour
{
    #region members
    [SerializeField] protected SettingPanel m_SettingPanel = null;
    [SerializeField] protected MenuState m_FirstState = null;

    protected MenuState m_CurrentState;

    protected static MainMenuContext m_Instance = null;
    #endregion

    #region properties
    public static MainMenuContext Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<MainMenuContext>();
            }
            return m_Instance;
        }
    }

    public SettingPanel SettingPanel
    {
        get { return m_SettingPanel; }
    }

    public MenuState CurrentState
    {
        get { return m_CurrentState; }
    }
    #endregion

    #region MONOBEHAVIOUR
    protected virtual void Start()
    {
        ChangeState(m_FirstState);
    }
    #endregion

    #region methods
    public void ChangeState(MenuState state)
    {
        if (m_CurrentState != null)
        {
            m_CurrentState.OnEnd();
        }
        m_CurrentState = state;
        m_CurrentState.OnBegin();
    }
    #endregion
}
