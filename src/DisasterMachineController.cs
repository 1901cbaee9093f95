/*
 * Drives a machine object through its visual states: retracted idle, a chained activation ending
 * in a looping beam, an immediately active beam, and a destroyed idle. Each state shows or hides
 * the crack, drill and beam objects, and some states start or stop the looping sound on channel
 * "WM". Initialize must run before the type changes, because it creates the per-instance beam
 * material that ChangeDisasterMachineType recolours, and it picks the type from the current
 * mission index. LandOnGround moves the object along a two-leg tween arc, and while an anchor is
 * set, Update drags the object with that anchor and pulls it closer each frame.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class DisasterMachineController : MonoBehaviour
{
    public enum DisasterMachineType
    {
        DECOY,
        REAL
    }

    /// <summary>
    /// Serves as the length of each of the two landing tween legs and as the camera shake duration
    /// when the first activation clip ends.
    /// </summary>
    const float DISASTER_MACHINE_LANDING_HALF_STEP_DURATION = 0.5f;
    /// <summary>
    /// Initialize sets REAL only at this mission index and DECOY at every other index.
    /// </summary>
    const int MISSION_INDEX_AT_REAL_DISASTER_MACHINE = 7;

    /// <summary>
    /// Raised when the activation chain reaches its beam loop. ActivateMachineImmediately does not
    /// raise it.
    /// </summary>
    public Action m_OnMachineActivated;
    /// <summary>
    /// Raised when both legs of the LandOnGround sequence have finished.
    /// </summary>
    public Action m_OnLanded;

    [Header("Variables")]
    [SerializeField]
    bool m_GotoInitialPosition = true;
    [SerializeField]
    Vector3 m_InitialPosition;
    [SerializeField]
    Vector3 m_LandPosition;

    [Header("Auto-Anchor Variables")]
    [SerializeField]
    float m_AutoAnchorZCap = -385f;

    [Header("Animation Datas")]
    [SerializeField]
    AnimationDataController.PlayerAnimationData m_IdleRetracted;
    [SerializeField]
    AnimationDataController.PlayerAnimationData m_Activation;
    [SerializeField]
    AnimationDataController.PlayerAnimationData m_StartCharging;
    [SerializeField]
    AnimationDataController.PlayerAnimationData m_ChargeLoop;
    [SerializeField]
    AnimationDataController.PlayerAnimationData m_ChargeEnd;
    [SerializeField]
    AnimationDataController.PlayerAnimationData m_BeamLoop;

    [Header("Core Components")]
    [SerializeField]
    AnimationDataController m_AnimationDataController;

    [Header("Visual Components")]
    [SerializeField]
    GameObject m_GroundCrack;
    [SerializeField]
    GameObject m_LightBeam;
    [SerializeField]
    GameObject m_Drill;
    [SerializeField]
    ParticleSystem m_StartUpParticles;
    [SerializeField]
    ParticleSystem m_ExplosionParticles;

    [Header("Beam & Orb Color Properties")]
    [SerializeField]
    BraroDor m_OrbSprite;
    [SerializeField]
    Renderer m_BeamRenderer;

    Transform m_AnchorTransform;
    /// <summary>
    /// Holds the anchor position from the previous frame, so Update can move the machine by the
    /// anchor's per-frame displacement.
    /// </summary>
    Vector3 m_PrevAnchorPosition = new Vector3();
    bool m_IsFollowingAnchor;
    /// <summary>
    /// Per-instance copy created in Initialize. It is destroyed on the next Initialize and in
    /// OnDestroy, and it is null until Initialize runs.
    /// </summary>
    Material m_BeamMaterial;

    /// <summary>
    /// Starts as REAL. ChangeDisasterMachineType returns early when the type is unchanged, so
    /// setting REAL on a fresh instance changes no colours.
    /// </summary>
    DisasterMachineType m_Type = DisasterMachineType.REAL;
    public bool IsFollowingAnchor {
        get {
            return m_IsFollowingAnchor;
        }
    }
    public DisasterMachineType Type {
        get {
            return m_Type;
        }
        set {
            // Goes through the unchanged-type check, so assigning the current type does nothing.
            ChangeDisasterMachineType(value);
        }
    }

    void Update() {
        if (m_IsFollowingAnchor && m_AnchorTransform != null) {
            // Adding the anchor's movement since the last frame keeps the machine's offset while
            // the anchor moves.
            Vector3 anchorParallax = m_AnchorTransform.position - m_PrevAnchorPosition;
            transform.position += anchorParallax;
            m_PrevAnchorPosition = m_AnchorTransform.position;

            // If the machine sits exactly on the anchor, normalized returns a zero vector and the
            // position stays on the anchor.
            Vector3 direction = (transform.position - m_AnchorTransform.position).normalized;
            float distance = Vector3.Distance(m_AnchorTransform.position, transform.position);

            // Scales the offset from the anchor by 0.8 minus the frame time, keeping its
            // direction. For example, 10 units away with a 0.02 s frame leaves 7.8 units.
            transform.position = m_AnchorTransform.position + direction * (distance * (0.8f - Time.deltaTime));

            // The clamp comes after the pull, so it overrides the pulled position.
            if (transform.position.z < m_AutoAnchorZCap) {
                Vector3 pos = transform.position;
                pos.z = m_AutoAnchorZCap;
                transform.position = pos;
            }
        }
    }

    void OnDestroy() {
        // Clearing both callbacks stops any listener from being called after destruction; the beam
        // material copy made in Initialize is freed below.
        m_OnMachineActivated = null;
        m_OnLanded = null;
        Destroy(m_BeamMaterial);
    }

    public void Initialize(bool activateMachineAtStart = false) {
        if (m_GotoInitialPosition) {
            transform.position = m_InitialPosition;
        }
        // With activateMachineAtStart set, the machine jumps straight to the beam loop without the
        // activation chain and without m_OnMachineActivated; otherwise it is retracted.
        if (activateMachineAtStart) {
            ActivateMachineImmediately();
        }
        else {
            SetToRetractIdle();
        }

        // A private copy lets a recolour affect only this machine's beam and not the shared
        // material; the copy of an earlier Initialize is destroyed.
        Destroy(m_BeamMaterial);
        m_BeamMaterial = new Material(m_BeamRenderer.sharedMaterial);
        m_BeamRenderer.material = m_BeamMaterial;

        // Read from the DisasterManager singleton, so that manager and its level data must exist
        // when Initialize runs. The type is set only after the material copy exists, because a
        // type change writes the copy's colour.
        int missionIndex = SingletonComponent<DisasterManager>.Instance.CurrentLevelData.CurrentMissionIndex;
        if (missionIndex == MISSION_INDEX_AT_REAL_DISASTER_MACHINE) {
            Type = DisasterMachineType.REAL;
        } else {
            Type = DisasterMachineType.DECOY;
        }
    }

    /// <summary>
    /// Runs four clips in sequence, each started from the previous clip's completion callback.
    /// First activation plays; then the crack, drill, camera shake and start-up particles appear
    /// with the charge-start clip; then the charge-end clip plays; finally the beam shows with its
    /// loop and m_OnMachineActivated is raised.
    /// </summary>
    public void ActivateMachine() {
        if (m_ExplosionParticles != null) {
            m_ExplosionParticles.Stop(true);
        }

        m_AnimationDataController.PlayAnimation(m_Activation, () => {
            m_GroundCrack.SetActive(true);
            m_Drill.SetActive(true);

            // The shake is skipped when no camera handler instance exists.
            if (!MiniGameCameraHandler.IsInstanceNull) {
                MiniGameCameraHandler.Instance.ShakeCamera(DISASTER_MACHINE_LANDING_HALF_STEP_DURATION);
            }

            m_StartUpParticles.Play(true);
            m_AnimationDataController.PlayAnimation(m_StartCharging, () => {
                m_AnimationDataController.PlayAnimation(m_ChargeEnd, () => {
                    m_LightBeam.SetActive(true);
                    m_AnimationDataController.PlayAnimation(m_BeamLoop, null, true);
                    m_OnMachineActivated.SafeInvoke();
                }, true);
            }, true);
        }, true);
    }

    /// <summary>
    /// Shows the active state at once (crack, drill, beam, beam loop and the looping sound) with no
    /// callback.
    /// </summary>
    public void ActivateMachineImmediately() {
        m_GroundCrack.SetActive(true);
        m_Drill.SetActive(true);
        m_LightBeam.SetActive(true);
        m_AnimationDataController.PlayAnimation(m_BeamLoop, null, true);
        AudioManager.Instance.PlayLoopingSFX("WM", "TRR_MB_WMIntro_LOOP", 1f, false);
        if (m_ExplosionParticles != null) {
            m_ExplosionParticles.Stop(true);
        }
    }

    public void SetToRetractIdle() {
        // Stops the looping sound that ActivateMachineImmediately starts, and stops the current
        // animation before the retracted clip plays.
        AudioManager.Instance.StopLoopingSFX("WM", false);
        m_AnimationDataController.StopAnimation();
        m_AnimationDataController.PlayAnimation(m_IdleRetracted, null, true);
        m_GroundCrack.SetActive(false);
        m_LightBeam.SetActive(false);
        m_Drill.SetActive(false);
        if (m_ExplosionParticles != null) {
            m_ExplosionParticles.Stop(true);
        }
    }

    /// <summary>
    /// Keeps the crack visible, hides the beam and drill, and plays the explosion particles. The
    /// current animation is left running.
    /// </summary>
    public void SetToDestroyedIdle() {
        AudioManager.Instance.StopLoopingSFX("WM", false);
        m_LightBeam.SetActive(false);
        m_Drill.SetActive(false);
        m_GroundCrack.SetActive(true);
        if (m_ExplosionParticles != null) {
            m_ExplosionParticles.Play(true);
        }
    }

    public void LandOnGround(Vector3 startPosition) {
        transform.position = startPosition;
        Vector3 upPosition = Vector3.zero;
        // The arc's midpoint lies halfway in x, at the landing z, and above the start by the
        // start-to-land height difference. For example, start (0, 10, 0) and land (4, 2, 5) give a
        // midpoint of (2, 18, 5), and the two 0.5 s legs land the object after 1 s.
        upPosition.x = (transform.position.x + m_LandPosition.x) / 2f;
        upPosition.y = transform.position.y + Mathf.Abs(transform.position.y - m_LandPosition.y);
        upPosition.z = m_LandPosition.z;

        var sequence = DOTween.Sequence();
        sequence.Append(transform.DOMove(upPosition, DISASTER_MACHINE_LANDING_HALF_STEP_DURATION));
        sequence.Append(transform.DOMove(m_LandPosition, DISASTER_MACHINE_LANDING_HALF_STEP_DURATION));
        sequence.OnComplete(() => {
            m_OnLanded.SafeInvoke();
        });
    }

    public void StartFollowingAnchor(Transform anchor) {
        m_AnchorTransform = anchor;
        m_IsFollowingAnchor = true;
        // Recording the anchor's current position makes the first Update see zero anchor
        // displacement. The anchor must be non-null here.
        m_PrevAnchorPosition = m_AnchorTransform.position;
    }

    public void StopFollowingAnchor() {
        m_IsFollowingAnchor = false;
        // Clearing the anchor ends the follow branch in Update.
        m_AnchorTransform = null;
    }

    public void SetToDestroyedState() {
        SetToDestroyedIdle();
    }

    /// <summary>
    /// byPassTypeCheck reapplies the colours even when the type is unchanged; the Type setter
    /// passes the default of false. Writes m_BeamMaterial, so it needs Initialize to have run
    /// first.
    /// </summary>
    void ChangeDisasterMachineType(DisasterMachineType newType, bool byPassTypeCheck = false) {
        if (m_Type == newType && !byPassTypeCheck) {
            return;
        }

        switch (newType) {
            case DisasterMachineType.DECOY:
                m_OrbSprite.color = Color.red;
                m_BeamMaterial.color = Color.red;
                break;
            case DisasterMachineType.REAL:
                m_OrbSprite.color = Color.white;
                m_BeamMaterial.color = Color.white;
                break;
        }

        m_Type = newType;
    }
}
