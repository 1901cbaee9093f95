/*
 * Colours GameObjects by lane: UpdateElement tints every renderer under an element,
 * RegisterElement keeps a duplicate-free element list, and Instance finds the scene's controller
 * while none is cached.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tints the level's decorations with the colour of the lane they belong to.
/// </summary>
public class LaneColoringController : MonoBehaviour
{
    #region members
    [SerializeField] protected Color m_TopLaneColor = Color.white;
    [SerializeField] protected Color m_BottomLaneColor = Color.white;

    protected List<GameObject> m_Elements = new List<GameObject>();
    protected static LaneColoringController m_Instance = null;
    #endregion

    #region properties
    public static LaneColoringController Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // Runs only while nothing is cached; it stays null if the scene has no controller,
                // so later reads search again.
                m_Instance = FindObjectOfType<LaneColoringController>();
            }
            return m_Instance;
        }
    }
    #endregion

    #region methods
    public void RegisterElement(GameObject element)
    {
        if (!m_Elements.Contains(element))
        {
            m_Elements.Add(element);
        }
    }

    /// <summary>
    /// Gives every renderer of the element the colour of laneType.
    /// </summary>
    public void UpdateElement(GameObject element, GameEnums.eLane laneType)
    {
        // Every lane but BOTTOM, NONE included, gets the top colour.
        Color color = (laneType == GameEnums.eLane.BOTTOM) ? m_BottomLaneColor : m_TopLaneColor;
        // true takes inactive children as well, so hidden parts are tinted before they are shown.
        Renderer[] renderers = element.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].material.color = color;
        }
    }
    #endregion
}
