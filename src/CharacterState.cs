using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One form of a character (bot, vehicle, special), with the sub-states it runs through. Entering
/// the state enters its first sub-state.
/// </summary>
public class CharacterState : MonoBehaviour
{
    #region members
    [SerializeField]
    [TypeSafeEnum(typeof(eCharacterStateId))]
    protected string m_StateId;

    [SerializeField] protected List<CharacterState> m_SubStates = new List<CharacterState>();

    protected Character m_Character;
    protected CharacterState m_CurrentSubState;
    #endregion

    #region properties
    public string StateId
    {
        get { return m_StateId; }
    }

    public Character Character
    {
        get { return m_Character; }
    }

    public CharacterState CurrentSubState
    {
        get { return m_CurrentSubState; }
    }
    #endregion

    #region MONOBEHAVIOUR
    /// <summary>
    /// A state added after its character woke finds the character above it.
    /// </summary>
    protected virtual void Start()
    {
        for (Transform parent = transform; m_Character == null && parent != null; parent = parent.parent)
        {
            m_Character = parent.GetComponent<Character>();
        }
    }
    #endregion

    #region methods
    public virtual void Init(Character character)
    {
        m_Character = character;
        for (int i = 0; i < m_SubStates.Count; i++)
        {
            m_SubStates[i].Init(character);
        }
    }

    public virtual void OnBegin()
    {
        if (m_SubStates.Count > 0)
        {
            SetSubState(m_SubStates[0].StateId);
        }
    }

    public virtual void OnEnd()
    {
        if (m_CurrentSubState != null)
        {
            m_CurrentSubState.OnEnd();
            m_CurrentSubState = null;
        }
    }

    /// <summary>
    /// Ends the current sub-state and begins the one with that id (none such: nothing changes).
    /// </summary>
    public void SetSubState(string subStateId)
    {
        CharacterState next = m_SubStates.Find(state => state.StateId == subStateId);
        if (next == null)
        {
            return;
        }

        if (m_CurrentSubState != null)
        {
            m_CurrentSubState.OnEnd();
        }
        m_CurrentSubState = next;
        m_CurrentSubState.OnBegin();
    }
    #endregion
}
