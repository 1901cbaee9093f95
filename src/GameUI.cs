/*
 * Keeps the in-game UI's scene references and one static Instance that Awake sets. Gameplay code
 * uses it to reach the panels, the robot controls and the touch controller. Life counts reach the
 * life panel through SwitchCharacter and UpdateMission.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-game interface: its panels (mission, lives), the robot controls and the touch controller.
/// </summary>
public class GameUI : MonoBehaviour
{
    #region Serialized Fields

    [SerializeField]
    private List<GameUIPanel> m_Panels = new List<GameUIPanel>();
    [SerializeField]
    private LifeUIPanel m_LifePanel;
    [SerializeField]
    private GameObject m_RobotUI;
    [SerializeField]
    private InGameUIController m_TouchController;

    #endregion

    #region Fields

    private static GameUI m_Instance = null;

    #endregion

    #region Public Properties

    public static GameUI Instance { get { return m_Instance; } }

    public InGameUIController TouchController { get { return m_TouchController; } }

    #endregion

    #region Unity Methods

    private void Awake()
    {
        // The last GameUI to wake becomes Instance; before any Awake runs, Instance is null.
        m_Instance = this;
    }

    private void OnDestroy()
    {
        // Cleared only while it still points here, so destroying an older copy keeps a newer one.
        if (m_Instance == this)
        {
            m_Instance = null;
        }
    }

    #endregion

    #region Public Methods

    public void ShowPanel(GameEnums.eGameUIPanel panel)
    {
        // Turns on every panel of that type, so duplicates all show; nothing is ever hidden here.
        for (int i = 0; i < m_Panels.Count; i++)
        {
            if (m_Panels[i].PanelType == panel)
            {
                m_Panels[i].gameObject.SetActive(true);
            }
        }
    }

    public void ShowRobotUI(bool show)
    {
        m_RobotUI.SetActive(show);
    }

    /// <summary>
    /// The lives shown are those of the character now playing.
    /// </summary>
    public void SwitchCharacter(Character character)
    {
        m_LifePanel.UpdateLifeCount(character.LivesLeft);
    }

    public void UpdateMission(float progress, int livesLeft, CivilianContext civilian)
    {
        m_LifePanel.UpdateLifeCount(livesLeft);
    }

    #endregion
}
