/*
 * Describes one source texture to pack: its file path, a display name taken from that path, a
 * pivot anchor with optional custom coordinates, a vertex-overlap option and an empty flag.
 * Assigning the path always recomputes the name, so the two stay in step.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Class containing info about a texture to pack.
/// </summary>
[Serializable]
public class LandanoSpriteAtlasBuilderTextureInfo
{
    #region Enums
    /// <summary>
    /// Defines the anchor on which to pivot the drawing.
    /// </summary>
    public enum eSpriteAnchor
    {
        TOP_LEFT,
        TOP_CENTER,
        TOP_RIGHT,
        MIDDLE_LEFT,
        MIDDLE_CENTER,
        MIDDLE_RIGHT,
        BOTTOM_LEFT,
        BOTTOM_CENTER,
        BOTTOM_RIGHT,
        CUSTOM
    }
    #endregion

    #region Constructors
    /// <summary>
    /// The constructor goes through the TexturePath setter, so Name is filled in at construction.
    /// </summary>
    public LandanoSpriteAtlasBuilderTextureInfo(string texturePath)
    {
        this.TexturePath = texturePath;
    }
    #endregion

    #region Protected attributes
    [SerializeField] private string                         m_TexturePath                   ;
    /// <summary>
    /// New entries pivot on MIDDLE_CENTER.
    /// </summary>
    [SerializeField] private LandanoSpriteAtlasBuilderTextureInfo.eSpriteAnchor   m_Anchor    = eSpriteAnchor.MIDDLE_CENTER;
    [SerializeField] private float                          m_CustomAnchorX                 ;
    [SerializeField] private float                          m_CustomAnchorY                 ;
    [SerializeField] private bool                           m_OverlapVertices               ;
    [SerializeField] private string                         m_Name                          ;
    /// <summary>
    /// This flag is hidden in the inspector and is only set through IsEmpty. Nothing in this class
    /// computes it.
    /// </summary>
    [SerializeField][HideInInspector] private bool          m_IsEmpty                       ;
    #endregion
    #region Accessors
    /// <summary>
    /// The setter is protected, and the only assignment shown here is the one made by the
    /// TexturePath setter.
    /// </summary>
    public string   Name    { get { return m_Name; } protected set { this.m_Name = value; } }
    public string   TexturePath
    {
        get { return m_TexturePath; }
        set
        {
            this.m_TexturePath = value;
            // The FileInfo constructor throws on a null or empty path, and that happens after
            // `m_TexturePath` has already been assigned.
            FileInfo fileInfo = new FileInfo(this.m_TexturePath);
            // Extension includes the leading dot. For example, "Sprites/hero.png" gives ".png" and
            // the name "hero", while "Sprites/readme" has no extension and keeps the name
            // "readme".
            string extension = fileInfo.Extension;
            // Only the extension suffix is removed, so "a.png.png" becomes "a.png" and
            // "x.png_old.png" becomes "x.png_old".
            this.Name = string.IsNullOrEmpty(extension) ? fileInfo.Name : fileInfo.Name.Substring(0, fileInfo.Name.Length - extension.Length);
        }
    }
    public LandanoSpriteAtlasBuilderTextureInfo.eSpriteAnchor   Anchor          { get { return m_Anchor; } set { this.m_Anchor = value; } }
    public float CustomAnchorX      { get { return m_CustomAnchorX; } set { this.m_CustomAnchorX = value; } }
    public float CustomAnchorY      { get { return m_CustomAnchorY; } set { this.m_CustomAnchorY = value; } }
    public bool     OverlapVertices { get { return m_OverlapVertices; } set { this.m_OverlapVertices = value; } }
    public bool     IsEmpty         { get { return this.m_IsEmpty; } set { this.m_IsEmpty = value; } }
    #endregion
}
