/*
 * A Unity component that holds a sprite atlas build's inputs and results. The inputs are the
 * texture list, the output resolutions and the build settings. The results are the final size,
 * wastage, atlas textures, materials and runtime data. The older per-field settings are still
 * serialized, and CheckSettingsFormat copies them once into `m_Settings` whenever that object is
 * not yet marked initialized. Initialize also sets that mark, so calling it before the first
 * serialization skips copying any legacy values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Main class of the tool.
/// </summary>
public class LandanoSpriteAtlasBuilder : MonoBehaviour, ISerializationCallbackReceiver
{
    #region Constants

    /// <summary>
    /// This is the initial value of the legacy `m_PVRTC_ExtraPadding` field.
    /// </summary>
    private const int DEFAULT_PVRTC_EXTRA_PADDING = 9;
    /// <summary>
    /// This is the initial value of the legacy `m_MaxVerticesCount` field.
    /// </summary>
    public const int DEFAULT_MAX_VERTICES_COUNT = 2;
    /// <summary>
    /// These are the initial values of the legacy colour and alpha tolerance fields.
    /// </summary>
    private const float DEFAULT_COLOR_TOLERANCE = 0.02f;
    private const float DEFAULT_ALPHA_TOLERANCE = 0.05f;

    private const int DEFAULT_TEXTURE_MAXIMUM_SIZE = 1024;
    #endregion
    #region Protected attributes

    /// <summary>
    /// The legacy fields stay serialized so that CheckSettingsFormat can read them. After
    /// migration, only `m_Settings` is written from them.
    /// </summary>
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected Shader										        m_CustomShader                  ;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected bool											        m_UsePVRTC_ExtraPadding         ;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected bool											        m_UseDicing	                    ;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ] 
    protected bool											        m_NormalizeVertices	            ;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ] 
    protected bool											        m_DetectIdentical	            ;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected eTextureCompression							        m_AtlasCompression              ;
    /// <summary>
    /// These hold the last build's results and are set from outside through the matching
    /// properties.
    /// </summary>
    [SerializeField][HideInInspector] protected int                 m_FinalAtlasWidth               ;
    [SerializeField][HideInInspector] protected int                 m_FinalAtlasHeight              ;
    [SerializeField][HideInInspector] protected float               m_FinalAtlasWastage             ;
    [SerializeField][HideInInspector] protected LandanoSpriteAtlasData m_AtlasData                    ;
    [SerializeField][HideInInspector] protected Material[]          m_AtlasMaterials    ;
    /// <summary>
    /// The length of this array is what NumberOfAtlases reports.
    /// </summary>
    [SerializeField][HideInInspector] protected Texture2D[]         m_AtlasTextures     ;
    /// <summary>
    /// The field initializer means a new component starts with a non-null container. The public
    /// setter can still replace it.
    /// </summary>
    [SerializeField][HideInInspector] protected LandanoSpriteAtlasBuilderTextureListContainer m_TextureInfoContainer = new LandanoSpriteAtlasBuilderTextureListContainer();
    [SerializeField][HideInInspector] protected List<AtlasBuilderResolution>                m_Resolutions           = new List<AtlasBuilderResolution>();
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected eShaderType									        m_ShaderType	                = eShaderType.BLEND_ALPHA;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected bool											        m_FixBilinearFiltering	        = true;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected int											        m_BilinearFilteringPassCount    = 1;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected float											        m_ScaleFactor	                = 1f;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected ePackingAlgorithm                                     m_PackAlgorithms                = ePackingAlgorithm.BOTTOM_LEFT_RULE;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected int											        m_PVRTC_ExtraPadding	        = DEFAULT_PVRTC_EXTRA_PADDING;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected int											        m_MaxVerticesCount	            = DEFAULT_MAX_VERTICES_COUNT;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected float											        m_ColorTolerance	= DEFAULT_COLOR_TOLERANCE;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected float											        m_AlphaTolerance	= DEFAULT_ALPHA_TOLERANCE;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected bool                                                  m_CanCreateMultipleAtlases = true       ;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected bool											        m_AutoSyncFiles			= true;
    [SerializeField][HideInInspector][Obsolete("Use m_Settings instead") ]
    protected bool                                                  m_UseResolutionInName   = true;
    /// <summary>
    /// This is the current settings store. Its IsInitialized flag decides whether the legacy fields
    /// still need copying.
    /// </summary>
    [SerializeField][HideInInspector] protected LandanoSpriteAtlasBuildSettings m_Settings = new LandanoSpriteAtlasBuildSettings();
    #endregion
    #region Public methods
    /// <summary>
    /// Adds one default resolution only when the list is empty, so calling this again does not add
    /// duplicates. It then marks the settings initialized, which also stops CheckSettingsFormat
    /// from copying legacy values later.
    /// </summary>
    public void Initialize()
    {
        // Default setup
        if(this.Resolutions.Count == 0)
        {
            this.Resolutions.Add(new AtlasBuilderResolution());
        }
        m_Settings.IsInitialized = true;
    }
    #endregion
    #region Serialization Callbacks
    /// <summary>
    /// Unity calls this before it writes the object. Running the migration here means the first
    /// save after loading older data writes the copied settings.
    /// </summary>
    public void OnBeforeSerialize()
    {
        this.CheckSettingsFormat();
    }

    /// <summary>
    /// Nothing happens on load, so migration waits until the next serialization.
    /// </summary>
    public void OnAfterDeserialize()
    {
    }

    /// <summary>
    /// The copy goes one way, from the legacy fields into Settings, and runs only while
    /// `m_Settings.IsInitialized` is false.
    /// </summary>
    public void CheckSettingsFormat()
    {
        if(m_Settings.IsInitialized == false)
        {
            this.Settings.ShaderType                = m_ShaderType              ;
            this.Settings.CustomShader              = m_CustomShader            ;
            this.Settings.FixBilinearFiltering      = m_FixBilinearFiltering    ;
            this.Settings.BilinearFilteringPassCount = m_BilinearFilteringPassCount;
            this.Settings.ScaleFactor               = m_ScaleFactor             ;
            this.Settings.PackAlgorithms            = m_PackAlgorithms          ;
            this.Settings.UsePVRTC_ExtraPadding     = m_UsePVRTC_ExtraPadding   ;
            this.Settings.PVRTC_ExtraPadding        = m_PVRTC_ExtraPadding      ;
            this.Settings.UseDicing                 = m_UseDicing               ;
            this.Settings.NormalizeVertices         = m_NormalizeVertices       ;
            this.Settings.MaxVerticesCount          = m_MaxVerticesCount        ;
            this.Settings.DetectIdentical           = m_DetectIdentical         ;
            this.Settings.ColorTolerance            = m_ColorTolerance          ;
            this.Settings.AlphaTolerance            = m_AlphaTolerance          ;
            this.Settings.CanCreateMultipleAtlases  = m_CanCreateMultipleAtlases;
            this.Settings.AtlasCompression          = m_AtlasCompression        ;
            this.Settings.AutoSyncFiles             = m_AutoSyncFiles           ;
            this.Settings.UseResolutionInName       = m_UseResolutionInName     ;
            // Setting the flag after the copy makes later calls do nothing, so later edits to
            // Settings are not overwritten by the legacy values.
            m_Settings.IsInitialized = true;
        }
    }
    #endregion
    #region Accessors
    public LandanoSpriteAtlasBuilderTextureListContainer  TextureInfoContainer    { get { return this.m_TextureInfoContainer; } set { this.m_TextureInfoContainer = value; } }
    public List <AtlasBuilderResolution>                Resolutions             { get { return this.m_Resolutions; } set
            { this.m_Resolutions              = value; } }
    public LandanoSpriteAtlasBuildSettings                                 Settings                { get { return this.m_Settings; }              set { this.m_Settings = value; } }
    public int                                          FinalAtlasWidth         { get { return this.m_FinalAtlasWidth; }       set { this.m_FinalAtlasWidth = value; } }
    public int                                          FinalAtlasHeight        { get { return this.m_FinalAtlasHeight; }      set { this.m_FinalAtlasHeight = value; } }
    public float                                        FinalAtlasWastage       { get { return this.m_FinalAtlasWastage; }     set { this.m_FinalAtlasWastage = value; } }
    /// <summary>
    /// A null texture array counts as zero atlases.
    /// </summary>
    public int                                          NumberOfAtlases         { get { return this.m_AtlasTextures == null ? 0 : this.m_AtlasTextures.Length; } }
    /// <summary>
    /// Contains the aggregated asset data meant for shipping/runtime.
    /// </summary>
    public LandanoSpriteAtlasData                                  AtlasData               { get { return this.m_AtlasData; }             set { this.m_AtlasData = value; } }
    #endregion

    #region Deprecated code
    /// <summary>
    /// Each member sits on its own bit, from 0x01 to 0x08. The legacy `m_PackAlgorithms` field
    /// defaults to BOTTOM_LEFT_RULE.
    /// </summary>
    public enum ePackingAlgorithm
    {
        BEST_AREA_FIT = 0x01,
        BEST_LONG_SIDE_FIT = 0x02,
        BEST_SHORT_SIDE_FIT = 0x04,
        BOTTOM_LEFT_RULE = 0x08
    }

    /// <summary>
    /// OpenGL/UI custom shading : pre-multiplied/blend alpha?
    /// </summary>
    public enum eShaderType
    {
        PRE_MULTIPLIED_ALPHA,
        BLEND_ALPHA,
        CUSTOM,
    }

    /// <summary>
    /// Defines the texture compression for the atlases.
    /// </summary>
    public enum eTextureCompression
    {
        UNCOMPRESSED,
        REDUCED_16BIT,
        COMPRESSED,
    }
    #endregion
}
