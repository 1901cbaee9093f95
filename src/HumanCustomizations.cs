using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attachment points of the human puppet: for each theme, the transform of each body part whose
/// children are the variants HumanBuilder switches on and off.
/// </summary>
public class HumanCustomizations : MonoBehaviour
{
    #region Anchors

    public enum ePuppetAnchor
    {
        HEAD,
        TORSO,
        RIGHT_ARM,
        LEFT_ARM,
        RIGHT_LOW_ARM,
        LEFT_LOW_ARM,
        HIPS,
        LEFT_UPPER_LEG,
        RIGHT_UPPER_LEG,
        LEFT_LOW_LEG,
        RIGHT_LOW_LEG,
        LEFT_FOOT,
        RIGHT_FOOT
    }

    [Serializable]
    public class PuppetAnchor
    {
        public HumanBuilder.eThemeKeys Theme;
        public ePuppetAnchor Anchor;
        public Transform Transform;
    }

    #endregion /anchors

    [SerializeField] protected List<PuppetAnchor> m_Anchors = new List<PuppetAnchor>();

    protected Dictionary<HumanBuilder.eThemeKeys, Dictionary<ePuppetAnchor, Transform>> m_AnchorMap;

    /// <summary>
    /// Builds the anchor lookup of the spawned puppet from the anchors set in the inspector.
    /// </summary>
    public void Init() {
        m_AnchorMap = new Dictionary<HumanBuilder.eThemeKeys, Dictionary<ePuppetAnchor, Transform>>();
        for (int i = 0; i < m_Anchors.Count; i++) {
            if (!m_AnchorMap.ContainsKey(m_Anchors[i].Theme)) {
                m_AnchorMap.Add(m_Anchors[i].Theme, new Dictionary<ePuppetAnchor, Transform>());
            }
            m_AnchorMap[m_Anchors[i].Theme][m_Anchors[i].Anchor] = m_Anchors[i].Transform;
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for an anchor the puppet does not have.
    /// </summary>
    public Transform GetAnchor(HumanBuilder.eThemeKeys theme, ePuppetAnchor anchor) {
        return m_AnchorMap[theme][anchor];
    }
}
