/*
 * Builds one randomized human: it loads the human prefab once, picks a theme, enables that theme's
 * accessories through the Customizer, and then dresses and colors the body. SetupHuman is the
 * entry point and spawns on its first call. Init then runs ChooseTheme, BuildPuppet, ClothesSetup
 * and HeadSetup in that order, each reading the shared m_CurrentTheme. The setup methods fetch
 * anchor transforms from HumanCustomizations. They turn child objects on or off by name against
 * BuilderConstants tables, and tint the chosen parts with a random ramp texture through a
 * color-ramp shader that Init looks up.
 */
using CharacterCustomization;
using ResourceAssetLoader;
using System.Collections.Generic;
using UnityEngine;

public class HumanBuilder : MonoBehaviour
{
    #region Human Constants

    /// <summary>
    /// These name fragments are matched as substrings, not by equality. They sort the head children
    /// and decide which renderers get a ramp.
    /// </summary>
    protected const string FACE_HAIR_NAME = "FaceHair";
    protected const string GRAY_KEY = "_Gray";
    /// <summary>
    /// Init resolves this with Shader.Find on every call. If the shader is not found, Init stops
    /// before the customizer or any part is touched.
    /// </summary>
    protected const string DEFAULT_COLOR_RAMP_SHADER_NAME = "TelraTia/Color Ramp";

    #endregion /human constants

    #region Themes

    /// <summary>
    /// BuildPuppet passes these values to the Customizer by their ToString names, so Male and
    /// Female also serve as theme strings there.
    /// </summary>
    public enum eThemeKeys { Male, Female }

    #endregion /themes

    [SerializeField] protected Customizer m_Customizer;
    /// <summary>
    /// ChooseTheme picks uniformly from this list. A theme listed twice gets double the chance, and
    /// an empty list makes the pick throw.
    /// </summary>
    [SerializeField] protected List<eThemeKeys> m_SceneThemes = new List<eThemeKeys>() { eThemeKeys.Male, eThemeKeys.Female };
    /// <summary>
    /// Both ramp lists need at least one texture, because GetRandomColorRamp indexes straight into
    /// them.
    /// </summary>
    [SerializeField] protected List<Texture2D> m_HairColorRamps = new List<Texture2D>();
    [SerializeField] protected List<Texture2D> m_ClothesColorRamps = new List<Texture2D>();

    [Header("Human Prefab Loading")]
    [SerializeField] protected ResourceAssetLoader.Loader m_Loader;
    /// <summary>
    /// This is the asset key passed to m_Loader. If it is empty, SpawnHuman loads nothing and
    /// m_Customizations and m_Animator stay unset.
    /// </summary>
    [SerializeField] protected string m_HumanKey = "MaleFemale";

    protected eThemeKeys m_CurrentTheme;
    protected HumanCustomizations m_Customizations;
    protected Shader m_ColorRampShader;
    protected TelraTia.LandanoAnimations.LandanoAnimator m_Animator;
    public eThemeKeys Theme { get { return m_CurrentTheme; } }
    public TelraTia.LandanoAnimations.LandanoAnimator Animator { get { return m_Animator; } }
    /// <summary>
    /// Set on the first SetupHuman call so the prefab is loaded only once. Later calls just
    /// re-randomize the human already spawned.
    /// </summary>
    private bool m_IsPreInitDone;

    public void SetupHuman(string setKey = "") {
        // debug purpose code in case character base needs to be spawned outside HumanSpawner
        if (!m_IsPreInitDone) {
            m_IsPreInitDone = true;
            SpawnHuman();
        }

        Init(setKey);
    }

    /// <summary>
    /// Sets random customization on the human
    /// setKey can be sent when a matching set is required for human
    /// if setKey is not sent then a random set will be chosen
    /// </summary>
    protected void Init(string setKey = "") {
        m_ColorRampShader = Shader.Find(DEFAULT_COLOR_RAMP_SHADER_NAME);
        if (m_ColorRampShader == null) {
            Debug.LogError("Color Ramp Shader not found, exiting Init()");
            return;
        }

        m_Customizer.Initialize();

        // The theme must be chosen first, because BuildPuppet and every setup step index the
        // tables by m_CurrentTheme.
        ChooseTheme();
        BuildPuppet();

        // Because the theme was just picked at random, a non-empty setKey must exist under
        // whichever theme came up, or the set lookup throws.
        ClothesSetup(setKey);
        HeadSetup();
    }

    protected virtual void HeadSetup() {
        Texture2D ramp = GetRandomColorRamp(m_HairColorRamps);

        Transform headAttachment = m_Customizations.GetAnchor(m_CurrentTheme, HumanCustomizations.ePuppetAnchor.HEAD);
        int childCount = headAttachment.transform.childCount;
        List<Transform> hairs = new List<Transform>();
        List<Transform> faceHairs = new List<Transform>();
        List<Transform> heads = new List<Transform>();
        List<Transform> hairUnderlays = new List<Transform>();

        // Children are sorted by name in priority order: FaceHair, then Head, then UL, and
        // anything else counts as hair. For example, Male_Hair07UL_Gray becomes an underlay. Head
        // children are collected but left in their current state.
        for (int i = 0; i < childCount; i++) {
            Transform child = headAttachment.GetChild(i);
            if(child.name.Contains(FACE_HAIR_NAME)) {
                // default off
                faceHairs.Add(child);
                child.gameObject.SetActive(false);
            }
            else if(child.name.Contains("Head")) {
                heads.Add(child);
            }
            else if(child.name.Contains("UL")) {
                hairUnderlays.Add(child);
            }
            else {
                hairs.Add(child);
            }
        }

        // select a Hair
        int index = Random.Range(0, hairs.Count);
        // There must be at least one child classed as hair. Since the upper bound is exclusive,
        // every hair index can be drawn.
        string selectedHair = hairs[index].name;
        ActivatePart(hairs, selectedHair, ramp);

        // select hair underlay
        string selectedHairUnderlay = string.Empty;
        
        // Only hairs listed for the theme get an underlay name. Other hairs pass an empty name to
        // ActivatePart.
        if (BuilderConstants.HAIR_UNDERLAY_TRANSLATOR[m_CurrentTheme].ContainsKey(selectedHair)) {
            selectedHairUnderlay = BuilderConstants.HAIR_UNDERLAY_TRANSLATOR[m_CurrentTheme][selectedHair];
        }
        ActivatePart(hairUnderlays, selectedHairUnderlay, ramp);

        // randomly check if we're adding a face hair
        if ( Random.Range(0, 5) < 2 ) {

            // here -1 signifies that no face hair is active
            int faceHairIndex = Random.Range(-1, faceHairs.Count);
            string selectedFaceHair = string.Empty;
            if(faceHairIndex != -1) {
                selectedFaceHair = faceHairs[faceHairIndex].name;
            }
            ActivatePart(faceHairs, selectedFaceHair, ramp);
        }
    }

    protected void ClothesSetup(string setKey = "") {
        // if a key is received select that key
        // else select a random key from all the Random sets for theme
        if (string.IsNullOrEmpty(setKey)) {
            setKey = BuilderConstants.GetRandomSetForTheme(m_CurrentTheme);
        }

        // pick ramps for upper and lower body
        Texture2D torsoRamp = GetRandomColorRamp(m_ClothesColorRamps);
        // Torso and legs draw their ramps independently, so the two can differ or happen to match.
        Texture2D legsRamp = GetRandomColorRamp(m_ClothesColorRamps);

        // customize the torso
        TorsoSetup(setKey, torsoRamp);

        // customize leg
        LegSetup(setKey, legsRamp);
    }

    /// <summary>
    /// Randomly selects a torso, right and left arm from customizations and enables it
    /// also enables hands and forarms from the selected torso set
    /// </summary>
    protected void TorsoSetup(string setKey, Texture2D colorRamp = null) {
        // spawn the anchors
        Transform torsoAttachment = m_Customizations.GetAnchor(
            m_CurrentTheme, HumanCustomizations.ePuppetAnchor.TORSO);

        Transform rightArmAttachment = m_Customizations.GetAnchor(
            m_CurrentTheme, HumanCustomizations.ePuppetAnchor.RIGHT_ARM);
        Transform leftArmAttachment = m_Customizations.GetAnchor(
            m_CurrentTheme, HumanCustomizations.ePuppetAnchor.LEFT_ARM);

        // activate the set from translator
        List<string> activeList = new List<string>();
        // The list is copied into a new one so the arm anchor names added next do not alter the
        // shared static list in BuilderConstants.
        activeList.AddRange(BuilderConstants.TORSO_TRANSLATOR[m_CurrentTheme][setKey]);

        // add the parent name for armattachments
        activeList.Add(rightArmAttachment.name);
        // These names are added so that a torso-anchor child carrying an arm anchor's name is not
        // switched off by the filter below.
        activeList.Add(leftArmAttachment.name);


        // activate parts from the torso set
        ActivateParts(torsoAttachment, activeList, colorRamp);
        // beware get child at 0 is assumed to be the root for Arms
        ActivateParts(rightArmAttachment.GetChild(0), activeList, colorRamp);
        ActivateParts(leftArmAttachment.GetChild(0), activeList, colorRamp);

        // The same list also filters the low-arm anchors, which is why the torso sets name hands
        // and lower arms too.
        ActivateParts( m_Customizations.GetAnchor(
            m_CurrentTheme, HumanCustomizations.ePuppetAnchor.RIGHT_LOW_ARM),
            activeList, colorRamp);
        ActivateParts( m_Customizations.GetAnchor(
            m_CurrentTheme, HumanCustomizations.ePuppetAnchor.LEFT_LOW_ARM),
            activeList, colorRamp);
        // ActivateParts only touches children, so the torso anchor's own renderer is colored here
        // directly, without the _Gray or Skirt name filter.
        ApplyColorToRenderer(torsoAttachment.GetComponent<Renderer>(), colorRamp);
    }

    /// <summary>
    /// Randomly selects a leg and activates the components inside it
    /// </summary>
    protected void LegSetup(string setKey, Texture2D colorRamp = null) {
        // hips
        List<string> activeList = BuilderConstants.HIPS_TRANSLATOR[m_CurrentTheme][setKey];
        // These are the shared static lists, which are only read here, so no copy is needed.
        ActivateParts(
            m_Customizations.GetAnchor(m_CurrentTheme, HumanCustomizations.ePuppetAnchor.HIPS),
            activeList, colorRamp);

        // upper leg
        activeList = BuilderConstants.UPPERLEG_TRANSLATOR[m_CurrentTheme][setKey];
        // The left and right anchors receive the same list, since each set names parts for both
        // sides.
        ActivateParts(
            m_Customizations.GetAnchor(m_CurrentTheme, HumanCustomizations.ePuppetAnchor.LEFT_UPPER_LEG),
            activeList, colorRamp);

        ActivateParts(
            m_Customizations.GetAnchor(m_CurrentTheme, HumanCustomizations.ePuppetAnchor.RIGHT_UPPER_LEG),
            activeList, colorRamp);

        // lower leg
        activeList = BuilderConstants.LOWLEG_TRANSLATOR[m_CurrentTheme][setKey];
        ActivateParts(
            m_Customizations.GetAnchor(m_CurrentTheme, HumanCustomizations.ePuppetAnchor.LEFT_LOW_LEG),
            activeList, colorRamp);

        ActivateParts(
            m_Customizations.GetAnchor(m_CurrentTheme, HumanCustomizations.ePuppetAnchor.RIGHT_LOW_LEG),
            activeList, colorRamp);

        // feet
        activeList = BuilderConstants.FEET_TRANSLATOR[m_CurrentTheme][setKey];
        ActivateParts(
            m_Customizations.GetAnchor(m_CurrentTheme, HumanCustomizations.ePuppetAnchor.LEFT_FOOT),
            activeList, colorRamp);

        ActivateParts(
            m_Customizations.GetAnchor(m_CurrentTheme, HumanCustomizations.ePuppetAnchor.RIGHT_FOOT),
            activeList, colorRamp);
    }

    /// <summary>
    /// activate the part whose name equals to selected
    /// </summary>
    protected void ActivatePart(List<Transform> parts, string selectedPart, Texture2D colorRamp = null) {
        // Matching is by exact name. Every part whose name differs is deactivated, and if several
        // share the selected name, all of them are activated and colored.
        int childCount = parts.Count;
        for (int i = 0; i < childCount; i++) {

            if (parts[i].name == selectedPart) {
                parts[i].gameObject.SetActive(true);

                if (colorRamp != null) {
                    // GetComponentsInChildren covers the part and its descendants but skips
                    // inactive ones, since includeInactive defaults to false.
                    Renderer[] childRenderers = parts[i].GetComponentsInChildren<Renderer>();
                    ApplyColorToRenderers(childRenderers, colorRamp);
                }
            }
            else {
                parts[i].gameObject.SetActive(false);
            }
        }
    }

    protected void ActivateParts(Transform root, List<string> activeParts, Texture2D colorRamp = null) {
        // Only the direct children of root are filtered. Deeper objects keep their state, and root
        // itself is never switched.
        int childCount = root.childCount;
        for (int i = 0; i < childCount; i++) {
            Transform child = root.GetChild(i);
            if (activeParts.Contains(child.name)) {
                child.gameObject.SetActive(true);

                if (colorRamp != null) {
                    Renderer[] childRenderers = child.GetComponentsInChildren<Renderer>();
                    ApplyColorToRenderers(childRenderers, colorRamp);
                }
            }
            else {
                child.gameObject.SetActive(false);
            }
        }
    }

    protected void ApplyColorToRenderers(Renderer[] childRenderers, Texture2D colorRamp) {
        for (int j = 0; j < childRenderers.Length; j++) {
            // The match is by substring: a renderer named Male_Torso01_Gray is recolored, while
            // one named Male_Neck is not.
            if (childRenderers[j].name.Contains(GRAY_KEY) || childRenderers[j].name.Contains("Skirt")) {
                ApplyColorToRenderer(childRenderers[j], colorRamp);
            }
        }
    }

    protected void ApplyColorToRenderer(Renderer renderer, Texture2D colorRamp) {
        // Reading renderer.material gives this renderer its own material instance, so the shader
        // and ramp change affects only this renderer.
        renderer.material.shader = m_ColorRampShader;
        renderer.material.SetTexture("_RampTex", colorRamp);
        // re applying color ensures sortable color ramp out
        renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    protected virtual void ChooseTheme() {
        m_CurrentTheme = m_SceneThemes[Random.Range(0, m_SceneThemes.Count)];
    }

    protected virtual void BuildPuppet() {
        // The theme goes in as its enum name, for example Female.
        m_Customizer.EnableAllAccessoriesForTheme(m_CurrentTheme.ToString(), true);
    }

    protected Texture2D GetRandomColorRamp(List<Texture2D> ramps) {
        int randomRampIndex = Random.Range(0, ramps.Count);
        return ramps[randomRampIndex];
    }

    protected virtual void SpawnHuman() {
        if(!string.IsNullOrEmpty(m_HumanKey)) {
            // The components below are looked up under the loader right after this call.
            // m_Customizations must be initialised here before Init calls GetAnchor on it.
            m_Loader.LoadAndAssignAssetAsChildren(m_HumanKey, m_Loader.transform, true, false, true);
            m_Customizations = m_Loader.GetComponentInChildren<HumanCustomizations>();
            m_Customizations.Init();
            m_Animator = m_Loader.GetComponentInChildren<TelraTia.LandanoAnimations.LandanoAnimator>();
        }
    }
}
