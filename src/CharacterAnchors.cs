/*
 * Finds and caches the transforms on a character's hierarchy that effects and shadows attach to.
 * UpdateCharacterAnchor walks every transform under the object. It matches two fixed names for the
 * special-power and double-jump anchors, and three per-character names from
 * BOT_SHADOW_ANCHOR_NAMES for the bot, vehicle and special shadow anchors. The matches go into the
 * serialized fields that the read-only properties return. It needs a Character component on the
 * same object whose CharacterId is a key of the table. The fields are never cleared, so inspector
 * values or results of an earlier call stay unless a later match replaces them.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class CharacterAnchors : MonoBehaviour
{
    /// <summary>
    /// Indexes into each string[] of BOT_SHADOW_ANCHOR_NAMES, so every entry lists its names in the
    /// order bot, vehicle, special.
    /// </summary>
    protected const int BOT_SHADOW_ANCHOR = 0;
    protected const int VEHICLE_SHADOW_ANCHOR = 1;
    protected const int SPECIAL_SHADOW_ANCHOR = 2;
    /// <summary>
    /// A character missing from this table makes the lookup in UpdateCharacterAnchor throw
    /// KeyNotFoundException. Because matching is an else-if chain, a name listed twice fills only
    /// the earliest slot: for MOROCCO_POD every "BOTTOM" transform lands in m_BotShadowAnchor.
    /// </summary>
    protected readonly Dictionary<GameEnums.eCharacters, string[]> BOT_SHADOW_ANCHOR_NAMES =
        new Dictionary<GameEnums.eCharacters, string[]>()
        {
            { GameEnums.eCharacters.HEATWAVE, new string[] {"HW_FrontUpperLeg", "HW_CarPiece02", "HW_Dino_FFTLeg"}},
            { GameEnums.eCharacters.CHASE, new string[] {"Bot_BTopLeg", "Truck_body", "Dino_Bodypiece2"}},
            { GameEnums.eCharacters.BOULDER, new string[] {"Bot_FrontLeg", "Truck_Piece14", "Dinobot_FrontTLeg"}},
            { GameEnums.eCharacters.BLADES, new string[] {"Blade_Butt_01", "Blade_Leg", "DinobotCollider02"}},
            { GameEnums.eCharacters.OPTIMUS_PRIME, new string[] {"Bot_Ttleg", "Truck_Piece03", "Dino_BLeg22"}},
            { GameEnums.eCharacters.BUMBLEBEE, new string[] {"Bot_RightLeg", "Truck_Body", "Dino_Torso"}},
            { GameEnums.eCharacters.QUICKSHADOW, new string[] {"Bot_Leg", "TruckCollider_child", "Bot_TopLeg"}},
            { GameEnums.eCharacters.MOROCCO_POD, new string[] {"BOTTOM", "BOTTOM", "BOTTOM"}}
        };

    [SerializeField]
    protected Transform m_SpecialPowerAnchor;
    [SerializeField]
    protected Transform m_DoubleJumpAnchor;
    [SerializeField]
    protected Transform m_BotShadowAnchor;
    [SerializeField]
    protected Transform m_VehicleShadowAnchor;
    [SerializeField]
    protected Transform m_SpecialShadowAnchor;

    public Transform BotShadowAnchor
    {
        get { return m_BotShadowAnchor; }
    }

    public Transform VehicleShadowAnchor
    {
        get { return m_VehicleShadowAnchor; }
    }

    public Transform SpecialShadowAnchor
    {
        get { return m_SpecialShadowAnchor; }
    }

    public Transform SpecialPowerAnchor
    {
        get { return m_SpecialPowerAnchor; }
    }

    public Transform DoubleJumpAnchor
    {
        get { return m_DoubleJumpAnchor; }
    }

    public virtual void UpdateCharacterAnchor()
    {
        // includeInactive is true so anchors on disabled children are found too, and the list
        // begins with this object's own transform.
        List<Transform> anchors = GetComponentsInChildren<Transform>(true).ToList();
        string[] anchorsName = BOT_SHADOW_ANCHOR_NAMES[GetComponent<Character>().CharacterId];

        for (int i = 0; i < anchors.Count; i++)
        {
            // Each transform fills at most one field, and when several transforms share a name,
            // the last one visited wins.
            if (anchors[i].name == "SpecialPowerAnchor_child")
            {
                m_SpecialPowerAnchor = anchors[i];
            }
            else if (anchors[i].name == "DoubleJumpAnchor_child")
            {
                m_DoubleJumpAnchor = anchors[i];
            }
            else if (anchors[i].name == anchorsName[BOT_SHADOW_ANCHOR])
            {
                m_BotShadowAnchor = anchors[i];
            }
            else if (anchors[i].name == anchorsName[VEHICLE_SHADOW_ANCHOR])
            {
                m_VehicleShadowAnchor = anchors[i];
            }
            else if (anchors[i].name == anchorsName[SPECIAL_SHADOW_ANCHOR])
            {
                m_SpecialShadowAnchor = anchors[i];
            }

            // Stops scanning once all five fields are set, counting fields that were already
            // filled before this call.
            if (m_DoubleJumpAnchor != null &&
                m_SpecialPowerAnchor != null &&
                m_BotShadowAnchor != null &&
                m_VehicleShadowAnchor != null &
                m_SpecialShadowAnchor != null)
            {
                return;
            }
        }

        // When only one of the two effect anchors exists, it is reused for both; if neither is
        // found, both stay null.
        if (m_DoubleJumpAnchor != null && m_SpecialPowerAnchor == null)
        {
            m_SpecialPowerAnchor = m_DoubleJumpAnchor;
        }
        else if (m_SpecialPowerAnchor != null && m_DoubleJumpAnchor == null)
        {
            m_DoubleJumpAnchor = m_SpecialPowerAnchor;
        }
    }
}
