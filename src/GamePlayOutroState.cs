using DG.Tweening;
using UnityEngine;

/// <summary>
/// The level's end: the run stops and the character runs into the portal; once it is in, the
/// level is over.
/// </summary>
public class GamePlayOutroState : GamePlayBaseState
{
    #region members
    [SerializeField] protected Transform m_PortalAnchor = null;
    [SerializeField] protected float m_PortalInDuration = 1f;
    #endregion

    #region properties
    public override string StateId
    {
        get { return eGamePlayStateID.OUTRO; }
    }
    #endregion

    #region methods
    public override void OnBegin()
    {
        base.OnBegin();
        SpeedController.Instance.SetSpeedMultiplier(0f, m_PortalInDuration, Ease.InOutQuad, false);

        GamePlayContext.CurrentCharacter.transform.DOMoveX(m_PortalAnchor.position.x, m_PortalInDuration).SetEase(Ease.InQuad).OnComplete(OnPortalInDone);
    }

    protected virtual void OnPortalInDone()
    {
        GamePlayContext.CurrentCharacter.gameObject.SetActive(false);
        m_IsRunning = false;
        m_IsDone = true;
    }
    #endregion
}
