using UnityEngine;

/// <summary>
/// The settings panel of the menu, opened from its settings button.
/// </summary>
public class SettingPanel : MonoBehaviour
{
    [SerializeField] protected GameObject m_Panel = null;
    [SerializeField] protected GameObject m_SettingsButton = null;

    public void Hide(bool closePanel, bool hideButton)
    {
        if (closePanel)
        {
            m_Panel.SetActive(false);
        }
        if (hideButton)
        {
            m_SettingsButton.SetActive(false);
        }
    }
}
