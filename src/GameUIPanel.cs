using UnityEngine;

/// <summary>
/// A panel of the in-game UI, shown by GameUI.ShowPanel with its panel type.
/// </summary>
public class GameUIPanel : MonoBehaviour
{
    #region Serialized Fields

    [SerializeField]
    protected GameEnums.eGameUIPanel m_PanelType;

    #endregion

    #region Public Properties

    public GameEnums.eGameUIPanel PanelType { get { return m_PanelType; } }

    #endregion
}
