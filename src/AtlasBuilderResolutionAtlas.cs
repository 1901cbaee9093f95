/*
 * Holds the serializable result of packing sprites into one atlas: its width, its height and its
 * wastage figure. Instances are only read after construction, because every property is get-only.
 */
using System;
using UnityEngine;

/// <summary>
/// Occupation result of a sprite packing.
/// </summary>
[Serializable]
public class AtlasBuilderResolutionAtlas
{
    #region Protected attributes
    [SerializeField][HideInInspector] private float     m_Wastage;
    [SerializeField][HideInInspector] private int       m_Width;
    [SerializeField][HideInInspector] private int       m_Height;
    #endregion
    #region Public methods
    public AtlasBuilderResolutionAtlas (float wastage, int width, int height)
    {
        this.m_Wastage  = wastage;
        this.m_Width    = width;
        this.m_Height   = height;
    }
    #endregion
    #region Accessors
    public float    Wastage     { get { return this.m_Wastage; } }
    public int      Width       { get { return this.m_Width; } }
    public int      Height      { get { return this.m_Height; } }
    #endregion
    #region Public methods
    public override string ToString() 
    {
        // The wastage is printed as stored with two decimals, for example "1024 x 512, 12.35% of
        // wastage". It is not multiplied by 100.
        return this.m_Width + " x " + this.m_Height + ", " + this.m_Wastage.ToString("F2") + "% of wastage";
    }
    #endregion
}
