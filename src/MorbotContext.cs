using UnityEngine;

/// <summary>
/// One Morbot of a group: idles, shoots or stands alert through its animation controller. The
/// leader carries the anchor the disaster machine hangs from.
/// </summary>
public class MorbotContext : MonoBehaviour
{
    #region MEMBERS
    [SerializeField] private AnimationDataController m_AnimationController = null;
    [SerializeField] private Transform m_DisasterMachineAnchor = null;

    [Header("Animation Datas")]
    [SerializeField] private AnimationDataController.PlayerAnimationData m_Idle = new AnimationDataController.PlayerAnimationData("idle", true, false, 1.0f, 0.0f);
    [SerializeField] private AnimationDataController.PlayerAnimationData m_Alert = new AnimationDataController.PlayerAnimationData("alert", true, false, 1.0f, 0.0f);
    [SerializeField] private AnimationDataController.PlayerAnimationData m_Shooting = new AnimationDataController.PlayerAnimationData("shoot", false, false, 1.0f, 0.0f);
    #endregion

    #region PROPERTIES
    public Transform DisasterMachineAnchor
    {
        get { return m_DisasterMachineAnchor; }
    }
    #endregion

    #region PUBLIC
    public void PlayIdle()
    {
        m_AnimationController.PlayAnimation(m_Idle, null, true);
    }

    public void PlayAlert(bool alert)
    {
        if (alert)
        {
            m_AnimationController.PlayAnimation(m_Alert, null, true);
        }
        else
        {
            PlayIdle();
        }
    }

    /// <summary>
    /// Shoots once, then idles.
    /// </summary>
    public void PlayShooting()
    {
        m_AnimationController.PlayAnimation(m_Shooting, PlayIdle, true);
    }
    #endregion
}
