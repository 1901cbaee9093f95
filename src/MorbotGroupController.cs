using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Morbots of a catch-baddies level. LoadMorbots puts each one on its anchor, the leader
/// first, and raises m_OnAllMorbotLoaded once they are all there.
/// </summary>
[RequireComponent(typeof(ResourceAssetLoader.Loader))]
public class MorbotGroupController : MonoBehaviour
{
    #region MEMBERS
    public Action m_OnAllMorbotLoaded;

    /// <summary>
    /// Asset keys of the Morbots, the leader first, each placed on the anchor of the same index.
    /// </summary>
    [SerializeField] private List<string> m_MorbotAssetKeys = new List<string>();
    [SerializeField] private List<Transform> m_MorbotAnchors = new List<Transform>();

    private List<MorbotContext> m_Morbots = new List<MorbotContext>();
    #endregion

    #region PROPERTIES
    public MorbotContext LeaderMorbotContext
    {
        get { return (m_Morbots.Count > 0) ? m_Morbots[0] : null; }
    }
    #endregion

    #region PUBLIC
    public void LoadMorbots()
    {
        ResourceAssetLoader.Loader loader = GetComponent<ResourceAssetLoader.Loader>();
        for (int i = 0; i < m_MorbotAssetKeys.Count; i++)
        {
            GameObject morbot = loader.LoadAndAssignAssetAsChildren(m_MorbotAssetKeys[i], m_MorbotAnchors[i], true, true, true);
            MorbotContext morbotContext = morbot.GetComponent<MorbotContext>();
            morbotContext.PlayIdle();
            m_Morbots.Add(morbotContext);
        }

        if (m_OnAllMorbotLoaded != null)
        {
            m_OnAllMorbotLoaded();
        }
    }

    public void SetMorbotLeaderShootingAnimation()
    {
        LeaderMorbotContext.PlayShooting();
    }

    public void TriggerAlertAnimations(bool value)
    {
        for (int i = 0; i < m_Morbots.Count; i++)
        {
            m_Morbots[i].PlayAlert(value);
        }
    }
    #endregion
}
