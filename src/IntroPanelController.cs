using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The intro's panels: made at the given positions, then shown one after another, each for
/// m_PanelDuration; after the last one they are removed and the callback runs.
/// </summary>
public class IntroPanelController : MonoBehaviour
{
    #region members
    [SerializeField] protected GameObject m_PanelPrefab = null;
    [SerializeField] protected float m_PanelDuration = 2f;

    protected List<GameObject> m_Panels = new List<GameObject>();
    #endregion

    #region methods
    public void CreateIntroPanels(List<Vector3> panelPositions, Transform parent)
    {
        for (int i = 0; i < panelPositions.Count; i++)
        {
            GameObject panel = Instantiate<GameObject>(m_PanelPrefab);
            panel.transform.parent = parent;
            panel.transform.position = panelPositions[i];
            panel.SetActive(false);
            m_Panels.Add(panel);
        }
    }

    public void StartIntro(Action onPanelsDone)
    {
        StartCoroutine(ShowPanels(onPanelsDone));
    }

    protected IEnumerator ShowPanels(Action onPanelsDone)
    {
        for (int i = 0; i < m_Panels.Count; i++)
        {
            m_Panels[i].SetActive(true);
            yield return new WaitForSeconds(m_PanelDuration);
            m_Panels[i].SetActive(false);
        }

        for (int i = 0; i < m_Panels.Count; i++)
        {
            Destroy(m_Panels[i]);
        }
        m_Panels.Clear();

        onPanelsDone.SafeInvoke();
    }
    #endregion
}
