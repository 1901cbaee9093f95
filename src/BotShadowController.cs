/*
 * Keeps a shadow under the gameplay context's current character by finding it lazily in Update,
 * picking an anchor and base scale whenever the character's state id changes, and recomputing a
 * target position and scale each frame. The shadow's transform is moved to that target only in
 * LateUpdate. The shadow follows the character downward toward the bottom lane and grows as it
 * goes. It stays on the top lane and shrinks as the character rises.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bot shadow controller.
/// </summary>
public class BotShadowController : MonoBehaviour
{
    #region Constants

    private const float BOT_MAX_JUMP_HEIGHT = 300f;

    private const float BOTTOM_LANE_SHADOW_SCALE_AMOUNT = 1.5f;
    private const float BOT_SHADOW_DEPTH_OFFSET = 46f;

    #endregion

    #region Attributes

    /// <summary>
    /// NONE doubles as a cutoff: below y = -1000 the shadow scale is forced to zero. BOTTOM is the
    /// divisor for the downward progression.
    /// </summary>
    protected readonly Dictionary<GameEnums.eLane, float> LANE_SHADOW_POSITION = new Dictionary<GameEnums.eLane, float>()
    {
        { GameEnums.eLane.NONE, -1000f },
        { GameEnums.eLane.TOP, 0f }, 
        { GameEnums.eLane.BOTTOM, -310f }
    };

    //shadow object attributes
    protected Renderer m_Renderer;
    protected Transform m_ParentBot;
    protected Character m_ParentBotCharacter;
    protected CharacterAnchors m_ParentBotAnchors;
    /// <summary>
    /// Written in Update and applied in LateUpdate, so the last value computed in a frame wins.
    /// </summary>
    protected Vector3 m_TargetShadowPosition;
    protected float m_ShadowScale;
    protected Transform m_ParentShadowAnchor;
    /// <summary>
    /// Holds the state id last seen, so the anchor and scale are only reselected when the state id
    /// changes.
    /// </summary>
    protected string m_CurrentBotMode;

    #endregion

    #region Sequence

    void Awake()
    {
        m_Renderer = GetComponentInChildren<Renderer>();
    }

    void Update()
    {
        // Binds lazily, retrying each frame until the gameplay context exposes a current
        // character.
        if (m_ParentBot == null 
            && GamePlayContext.Instance != null 
            && GamePlayContext.Instance.CurrentCharacter != null
            )
        {
            Init();
        }

        if (m_ParentBot != null && m_ParentBot.gameObject.activeSelf)
        {
            if (m_ParentBotCharacter.CurrentState != null 
                && m_ParentBotCharacter.CurrentState.StateId != m_CurrentBotMode
                )
            {
                m_CurrentBotMode = m_ParentBotCharacter.CurrentState.StateId;
                UpdateBotMode();
            }

            UpdateShadowPosition();
            UpdateShadowScale();
        }
        else
        {
            // With no active character the target is parked at z = 100.
            m_TargetShadowPosition = new Vector3(0f, 0f, 100f);
        }
    }

    void LateUpdate()
    {
        transform.position = m_TargetShadowPosition;
    }

    #endregion

    #region Observer Sequence

    void OnUpdate()
    {
        if (m_ParentBotCharacter != null)
        {
            m_ParentBotCharacter = null;
        }

        if (m_ParentShadowAnchor != null)
        {
            m_ParentShadowAnchor = null;
        }
    }

    #endregion

    #region Activation

    /// <summary>
    /// Registers this controller on the character. Resetting the mode to empty makes the next
    /// Update treat any current state id as a change, so an anchor gets picked.
    /// </summary>
    public void Init()
    {
        m_ParentBotCharacter = GamePlayContext.Instance.CurrentCharacter;
        m_ParentBotCharacter.BotShadowController = this;

        m_ParentBot = m_ParentBotCharacter.transform;
        m_ParentBotAnchors = m_ParentBotCharacter.CharacterAnchors;

        m_CurrentBotMode = string.Empty;
    }

    public void Show()
    {
        m_Renderer.enabled = true;
    }

    public void Hide()
    {
        m_Renderer.enabled = false;
    }

    #endregion

    #region Bot Management

    protected void UpdateBotMode()
    {
        // Cleared first so a state id matching none of the three modes leaves no anchor.
        // UpdateShadowPosition then stops moving the target, and the previous scale is kept.
        m_ParentShadowAnchor = null;

        if (m_CurrentBotMode == eCharacterStateId.BOT_MODE)
        {
            m_ParentShadowAnchor = m_ParentBotAnchors.BotShadowAnchor;
            m_ShadowScale = 1f;
        }
        else if (m_CurrentBotMode == eCharacterStateId.SPECIAL_MODE)
        {
            m_ParentShadowAnchor = m_ParentBotAnchors.SpecialShadowAnchor;
            m_ShadowScale = 2f;
        }
        else if (m_CurrentBotMode == eCharacterStateId.VEHICULE_MODE)
        {
            m_ParentShadowAnchor = m_ParentBotAnchors.VehicleShadowAnchor;
            m_ShadowScale = 1f;
        }
    }

    #endregion

    #region Shadow Management

    protected void UpdateShadowPosition()
    {
        if (m_ParentBot.position.y < 0f)
        {
            float progression = 0f;
            // The progression is the fraction of the way down to the bottom lane. For y = -155 it
            // is -155 / -310 = 0.5, and the shadow y becomes 0.5 * -310 = -155, matching the
            // character.
            progression = m_ParentBot.position.y / LANE_SHADOW_POSITION[GameEnums.eLane.BOTTOM];

            if (m_ParentShadowAnchor != null)
            {
                m_TargetShadowPosition = new Vector3(m_ParentShadowAnchor.position.x,
                    progression * LANE_SHADOW_POSITION[GameEnums.eLane.BOTTOM],
                    m_ParentShadowAnchor.position.z + BOT_SHADOW_DEPTH_OFFSET);   
            }
        }
        else
        {
            if (m_ParentShadowAnchor != null)
            {
                // At or above zero the shadow stays pinned to the top lane height of 0, whatever
                // the jump height.
                m_TargetShadowPosition = new Vector3(m_ParentShadowAnchor.position.x,
                    LANE_SHADOW_POSITION[GameEnums.eLane.TOP],
                    m_ParentShadowAnchor.position.z + BOT_SHADOW_DEPTH_OFFSET);   
            }
        }
    }

    protected void UpdateShadowScale()
    {
        if (m_ParentBot.position.y < 0f)
        {
            float progression = 0f;
            progression = m_ParentBot.position.y / LANE_SHADOW_POSITION[GameEnums.eLane.BOTTOM];

            // This grows the shadow as the character descends. In bot mode (scale 1) at y = -310
            // it gives 1 + 1 * 1.5 = 2.5.
            transform.localScale = Vector3.one * m_ShadowScale + Vector3.one * progression * BOTTOM_LANE_SHADOW_SCALE_AMOUNT;

            if (m_ParentBot.position.y < LANE_SHADOW_POSITION[GameEnums.eLane.NONE])
            {
                transform.localScale = Vector3.zero;
            }
        }
        else
        {
            float progression = 0f;
            // This shrinks the shadow linearly over 600 units of height. At y = 300 with scale 1
            // the result is 0.5, and at y = 600 it reaches 0.
            progression = 1f - (m_ParentBot.position.y / 600f);

            transform.localScale = Vector3.one * m_ShadowScale * progression;
        }
    }

    #endregion
}
