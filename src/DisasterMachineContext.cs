using UnityEngine;

/// <summary>
/// Context of the levels played around the disaster machine, with the Morbots that carry it.
/// </summary>
public abstract class DisasterMachineContext : GamePlayContext
{
    #region members
    [SerializeField] protected DisasterMachineController m_DisasterMachineController = null;
    [SerializeField] protected MorbotGroupController m_MorbotGroupController = null;
    #endregion

    #region properties
    public DisasterMachineController DisasterMachineController
    {
        get { return m_DisasterMachineController; }
    }

    public MorbotGroupController MorbotGroupController
    {
        get { return m_MorbotGroupController; }
    }
    #endregion
}
