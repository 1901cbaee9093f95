/*
 * Holds the settings an atlas build reads, as serialized fields stored inline in whatever Unity
 * object owns an instance, each exposed through a get/set property. Field initializers give a
 * fresh instance its defaults. Fields without one take the type's default: false, null, zero, or
 * the enum's zero-valued member. Once Unity deserializes saved data, the stored values replace
 * these initializers.
 */
using System;
using UnityEngine;

/// <summary>
/// Build settings of a LandanoSpriteAtlasBuilder. A new instance holds the builder's defaults.
/// </summary>
[Serializable]
public class LandanoSpriteAtlasBuildSettings
{
    #region Protected attributes
    /// <summary>
    /// Starts false, since no initializer sets it; the class itself never changes it, only callers
    /// through IsInitialized.
    /// </summary>
    [SerializeField] protected bool                                             m_IsInitialized                 ;
    [SerializeField] protected LandanoSpriteAtlasBuilder.eShaderType            m_ShaderType                    = LandanoSpriteAtlasBuilder.eShaderType.BLEND_ALPHA;
    /// <summary>
    /// Starts null; nothing here ties it to ShaderType, so each keeps its value whatever the other
    /// holds.
    /// </summary>
    [SerializeField] protected Shader                                           m_CustomShader                  ;
    [SerializeField] protected bool                                             m_FixBilinearFiltering          = true;
    /// <summary>
    /// The pass count is kept even while FixBilinearFiltering is false; its setter accepts zero or
    /// negative counts.
    /// </summary>
    [SerializeField] protected int                                              m_BilinearFilteringPassCount    = 1;
    /// <summary>
    /// Starts at 1; the setter stores any float, zero and negative included.
    /// </summary>
    [SerializeField] protected float                                            m_ScaleFactor                   = 1f;
    [SerializeField] protected LandanoSpriteAtlasBuilder.ePackingAlgorithm      m_PackAlgorithms                = LandanoSpriteAtlasBuilder.ePackingAlgorithm.BOTTOM_LEFT_RULE;
    [SerializeField] protected bool                                             m_UsePVRTC_ExtraPadding         ;
    /// <summary>
    /// The padding amount is stored apart from its flag, so it keeps its value while
    /// UsePVRTC_ExtraPadding is false, which it is on a new instance.
    /// </summary>
    [SerializeField] protected int                                              m_PVRTC_ExtraPadding            = 9;
    [SerializeField] protected bool                                             m_UseDicing                     ;
    [SerializeField] protected bool                                             m_NormalizeVertices             ;
    /// <summary>
    /// Copied from the builder's constant when an instance is made; changing that constant alters
    /// new instances only, since saved data restores its stored count.
    /// </summary>
    [SerializeField] protected int                                              m_MaxVerticesCount              = LandanoSpriteAtlasBuilder.DEFAULT_MAX_VERTICES_COUNT;
    [SerializeField] protected bool                                             m_DetectIdentical               ;
    /// <summary>
    /// Both tolerances are plain floats with no clamp, kept even while DetectIdentical stays false.
    /// </summary>
    [SerializeField] protected float                                            m_ColorTolerance                = 0.02f;
    [SerializeField] protected float                                            m_AlphaTolerance                = 0.05f;
    /// <summary>
    /// Starts true; of the bools here only this, FixBilinearFiltering, AutoSyncFiles and
    /// UseResolutionInName have initializers, and the rest start false.
    /// </summary>
    [SerializeField] protected bool                                             m_CanCreateMultipleAtlases      = true;
    /// <summary>
    /// No initializer, so compression starts as the enum's zero-valued member.
    /// </summary>
    [SerializeField] protected LandanoSpriteAtlasBuilder.eTextureCompression    m_AtlasCompression              ;
    [SerializeField] protected bool                                             m_AutoSyncFiles                 = true;
    [SerializeField] protected bool                                             m_UseResolutionInName           = true;
    #endregion
    #region Accessors
    /// <summary>
    /// True once the builder's obsolete fields were copied in, or the builder was initialized.
    /// </summary>
    public bool                                         IsInitialized               { get { return this.m_IsInitialized; }              set { this.m_IsInitialized = value; } }
    /// <summary>
    /// Each property reads and writes its field directly, with no validation or change
    /// notification, so a value set here is stored exactly as given.
    /// </summary>
    public LandanoSpriteAtlasBuilder.eShaderType        ShaderType                  { get { return this.m_ShaderType; }                 set { this.m_ShaderType = value; } }
    public Shader                                       CustomShader                { get { return this.m_CustomShader; }               set { this.m_CustomShader = value; } }
    public bool                                         FixBilinearFiltering        { get { return this.m_FixBilinearFiltering; }       set { this.m_FixBilinearFiltering = value; } }
    public int                                          BilinearFilteringPassCount  { get { return this.m_BilinearFilteringPassCount; } set { this.m_BilinearFilteringPassCount = value; } }
    public float                                        ScaleFactor                 { get { return this.m_ScaleFactor; }                set { this.m_ScaleFactor = value; } }
    public LandanoSpriteAtlasBuilder.ePackingAlgorithm  PackAlgorithms              { get { return this.m_PackAlgorithms; }             set { this.m_PackAlgorithms = value; } }
    public bool                                         UsePVRTC_ExtraPadding       { get { return this.m_UsePVRTC_ExtraPadding; }      set { this.m_UsePVRTC_ExtraPadding = value; } }
    public int                                          PVRTC_ExtraPadding          { get { return this.m_PVRTC_ExtraPadding; }         set { this.m_PVRTC_ExtraPadding = value; } }
    public bool                                         UseDicing                   { get { return this.m_UseDicing; }                  set { this.m_UseDicing = value; } }
    public bool                                         NormalizeVertices           { get { return this.m_NormalizeVertices; }          set { this.m_NormalizeVertices = value; } }
    public int                                          MaxVerticesCount            { get { return this.m_MaxVerticesCount; }           set { this.m_MaxVerticesCount = value; } }
    public bool                                         DetectIdentical             { get { return this.m_DetectIdentical; }            set { this.m_DetectIdentical = value; } }
    public float                                        ColorTolerance              { get { return this.m_ColorTolerance; }             set { this.m_ColorTolerance = value; } }
    public float                                        AlphaTolerance              { get { return this.m_AlphaTolerance; }             set { this.m_AlphaTolerance = value; } }
    public bool                                         CanCreateMultipleAtlases    { get { return this.m_CanCreateMultipleAtlases; }   set { this.m_CanCreateMultipleAtlases = value; } }
    public LandanoSpriteAtlasBuilder.eTextureCompression AtlasCompression           { get { return this.m_AtlasCompression; }           set { this.m_AtlasCompression = value; } }
    public bool                                         AutoSyncFiles               { get { return this.m_AutoSyncFiles; }              set { this.m_AutoSyncFiles = value; } }
    public bool                                         UseResolutionInName         { get { return this.m_UseResolutionInName; }        set { this.m_UseResolutionInName = value; } }
    #endregion
}
