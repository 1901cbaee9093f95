/*
 * Shows a character portrait button whose sprites come from m_ButtonNamePrefix plus a suffix.
 * Awake finds the child sprite and collider and shows the unselected portrait.
 * SetCharacterPortrait picks the sprites and selection state from the lock state and the requested
 * selection. UpdateButtonStatus turns input on or off through the collider.
 */
using UnityEngine;



public class CharacterSelectionButton : UIButton
{
	protected const string 					BUTTON_DOWN_SUFFIX			                = "_Down";
	protected const string 					BUTTON_UP_SUFFIX				            = "_Up";
	protected const string					CHARACTER_SELECTED_SUFFIX	                = "_Select";


	#region INSPECTOR VARIABLES
	[SerializeField]
    protected string 						m_ButtonNamePrefix;

	[SerializeField]
	protected GameEnums.eCharacters 		m_CharacterType;



	[SerializeField]
	protected GlowHint 						m_GlowHint;
	#endregion

	#region GETTERS
	public GameEnums.eCharacters CharacterType
	{
		get{ return m_CharacterType; }
	}

	public GlowHint GlowHint
	{
		get{ return m_GlowHint; }
	}
	#endregion

	#region PROTECTED VARIABLES
	protected LandanoSprite 					m_LandanoSprite;
	protected Collider 						m_Collider;
	
	
	protected bool							m_IsSelected				                = false;
	#endregion

    #region BUILT IN METHODS
    protected override void Awake()
	{
		base.Awake();

		m_LandanoSprite								= GetComponentInChildren<LandanoSprite>();
		m_Collider									= GetComponentInChildren<Collider>();
		
		// Every button starts unselected, showing its "_Up" portrait.
		SetCharacterPortrait(false);
	}
	#endregion
	#region GETTERS
	public bool IsSelected
	{
		get{ return m_IsSelected; }
	}
	
	public bool IsLocked
	{
		// Looked up in the store by the enum's name each time it is read, so it can change between
		// calls.
		get{ return GenericFunctions.IsItemLockedInStore(CharacterType.ToString()); }
	}
	#endregion
	
	#region PUBLIC METHODS
	public virtual void SetCharacterPortrait(bool isSelected)
	{
        // Locked wins over isSelected: the button shows the "_Up" sprite and stays unselected even
        // when asked to select.
        if(IsLocked)
        {
            m_ButtonUpSpriteName                = m_ButtonNamePrefix + BUTTON_UP_SUFFIX;
			m_ButtonDownSpriteName              = m_ButtonNamePrefix + BUTTON_DOWN_SUFFIX;
			m_LandanoSprite.SpriteId              = m_LandanoSprite.GetSpriteIdFromName(m_ButtonUpSpriteName);
			m_IsSelected						= false;
        }
		else if(isSelected)
		{
			// Selection changes only the up sprite. For example, prefix "X" gives "X_Select" for
			// up and still "X_Down" for down.
			m_ButtonUpSpriteName				= m_ButtonNamePrefix + CHARACTER_SELECTED_SUFFIX;
			m_ButtonDownSpriteName				= m_ButtonNamePrefix + BUTTON_DOWN_SUFFIX;
			m_LandanoSprite.SpriteId  			= m_LandanoSprite.GetSpriteIdFromName(m_ButtonUpSpriteName);
			m_IsSelected						= true;
		}
		else
		{
			m_ButtonUpSpriteName				= m_ButtonNamePrefix + BUTTON_UP_SUFFIX;
			m_ButtonDownSpriteName				= m_ButtonNamePrefix + BUTTON_DOWN_SUFFIX;
			m_LandanoSprite.SpriteId  			= m_LandanoSprite.GetSpriteIdFromName(m_ButtonUpSpriteName);
			m_IsSelected						= false;
		}
	}

	public virtual void UpdateButtonStatus(bool isButtonEnable)
	{
		// Only the child collider is switched; the portrait sprite does not change.
		m_Collider.enabled 						 = isButtonEnable;
	}
	#endregion
}
