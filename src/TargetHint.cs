using UnityEngine;

/// <summary>
/// The warning shown where a Morbot leader's shot will land. It takes the colour of its lane;
/// PlayHint shows it for a given time, StopHint hides it at once.
/// </summary>
public class TargetHint : MonoBehaviour
{
    #region MEMBERS
    [SerializeField] private GameObject m_Visual = null;

    private Timer m_HintTimer = new Timer();
    #endregion

    #region MONOBEHAVIOUR
    private void Awake()
    {
        m_HintTimer.m_OnDone = StopHint;
    }

    private void Update()
    {
        m_HintTimer.Update();
    }
    #endregion

    #region PUBLIC
    public void Initialize(GameEnums.eLane lane)
    {
        if (LaneColoringController.Instance != null)
        {
            LaneColoringController.Instance.UpdateElement(m_Visual, laneType: lane);
        }
        StopHint();
    }

    public void PlayHint(float duration)
    {
        m_Visual.SetActive(true);
        m_HintTimer.Start(duration);
    }

    public void StopHint()
    {
        m_HintTimer.Stop();
        m_Visual.SetActive(false);
    }
    #endregion
}
