/*
 * Shows one character slot on the selection screen and drives the bot and mission indicators
 * inside it. Init empties the slot and AddBot fills it: AddBot loads the character into m_Bot,
 * shows the light spot, enables the button and applies per-character scale and position offsets.
 * RemoveBot undoes those offsets and returns the slot to its empty state. The mission base and
 * icon sprites switch between a plain name and the same name plus "_Off". BotRollout turns off the
 * reposition component and passes a completion callback to the bot.
 */
using UnityEngine;



/// <summary>
/// Unity adds this component if it is missing, so the GetComponent call in Awake finds it.
/// </summary>
[RequireComponent(typeof(RepositionToResizeCam))]
public class CharacterLightSpotButton : UIButton
{
    protected const string BOT_SPRITE_NAME_SUFFIX   = "Body";
	protected const string MISSION_SCREEN_NAME		= "MissionScreen";
	protected const string MISSION_OFF				= "_Off";

	/// <summary>
	/// While the slot holds OPTIMUS_PRIME, this uniform scale replaces the slot's own scale;
	/// RemoveBot puts m_InitialScale back.
	/// </summary>
	protected const float OPTIMUS_SCALE_SCALE_UP    = 1.2f;

	#region INSPECTOR VARIABLES
	[SerializeField]
	protected CharacterSelectionBot m_Bot;

    [SerializeField]
    protected GameObject m_LightSpotContainer;

	[SerializeField]
	protected LandanoSprite m_MissionBaseSprite;

	[SerializeField]
	protected LandanoSprite m_MissionIconSprite;

	[SerializeField]
	protected LandanoSprite m_MissionIconSpriteOff;

	[SerializeField]
	protected GlowHint m_Hint;
	#endregion

	#region GETTERS
	public CharacterSelectionBot Bot
	{
		get{ return m_Bot; }
	}

	public bool IsEmpty
	{
		get{ return m_IsEmpty; }
	}

	public GameEnums.eCharacters CharacterType
	{
		get{ return m_CharacterType; }
	}
	#endregion

	#region PROTECTED VARIABLES
    protected GameEnums.eCharacters             m_CharacterType;
    /// <summary>
    /// Starts true, so a slot counts as empty until AddBot runs.
    /// </summary>
    protected bool                              m_IsEmpty       = true;
	#endregion

	#region PRIVATE VARIABLES
	private RepositionToResizeCam				m_RepositionCmp;
	private string								m_MissionIconName	= string.Empty;
    /// <summary>
    /// Read from the x axis in Awake. A value below 1 selects which position offsets OPTIMUS_PRIME
    /// gets.
    /// </summary>
    private float                               m_InitialScale      = 1;
	#endregion

	#region PUBLIC METHODS
	protected override void Awake()
	{
		base.Awake();

        m_InitialScale      = transform.localScale.x;
		m_RepositionCmp		= GetComponent<RepositionToResizeCam>();
	}

    public virtual void Init(bool isEmpty = true)
    {
        // An empty slot takes no input.
        SetEnabled(!isEmpty);
		
        m_IsEmpty = isEmpty;
        m_LightSpotContainer.gameObject.SetActive(false);

		DeactivateMission();
    }

    public virtual void AddBot(GameEnums.eCharacters characterType)
    {
		// Load also records the type on the bot, and the BLADES check below reads that value.
		m_Bot.Load(characterType);

        m_IsEmpty = false;
        m_LightSpotContainer.gameObject.SetActive(true);

        m_CharacterType = characterType;
        SetEnabled(true);

        // For example, with m_InitialScale 0.8 the scale becomes 1.2 and the slot moves forward 5
        // and up 55. With 1.0 or more it moves down 5 and back 5.
        if(m_CharacterType == GameEnums.eCharacters.OPTIMUS_PRIME)
        {
            transform.localScale = Vector3.one * OPTIMUS_SCALE_SCALE_UP;
            if(m_InitialScale < 1)
            {
                transform.localPosition += Vector3.forward * 5;
                transform.localPosition += Vector3.up * 55;
            }
            else
            {
                transform.localPosition += Vector3.down * 5;
                transform.localPosition += Vector3.back * 5;
            }
        }

        if(m_Bot.CharacterType == GameEnums.eCharacters.BLADES)
        {
            // This is a world-space shift of 50 on x; RemoveBot subtracts it again.
            m_Bot.transform.position += new Vector3(50f, 0, 0);
        }
    }

    public virtual void RemoveBot()
    {
        // These offsets are relative, so each AddBot must be matched by exactly one RemoveBot
        // while m_CharacterType still holds the type that AddBot set.
        if(m_CharacterType == GameEnums.eCharacters.OPTIMUS_PRIME)
        {
            transform.localScale = Vector3.one * m_InitialScale;
            if(m_InitialScale < 1)
            {
                transform.localPosition += Vector3.back * 5;
                transform.localPosition += Vector3.down * 55;
            }
           else
            {
                transform.localPosition += Vector3.forward * 5;
                transform.localPosition += Vector3.up * 5;
            }
        }

        // m_Bot still reports the last loaded type here, because RemoveBotAnimator does not clear
        // it.
        if(m_Bot.CharacterType == GameEnums.eCharacters.BLADES)
        {
            m_Bot.transform.position += new Vector3(-50f, 0, 0);
        }

        m_Bot.RemoveBotAnimator();

        m_IsEmpty = true;
        m_LightSpotContainer.gameObject.SetActive(false);

        SetEnabled(false);

        m_CharacterType = GameEnums.eCharacters.NONE;

		m_Hint.StopHint();

        AudioManager.Instance.PlaySFX("TRR_UI_GenericButton", false, 0.0f, 1.0f);
    }

	public virtual void BotRollout(CharacterSelectionBot.OnRollOutAnimationDone callback = null)
	{
		// Turned off before the rollout and not turned back on in this class.
		m_RepositionCmp.enabled 				= false;
		m_Bot.m_OnRollOutAnimationDone          = callback;

		m_Bot.RollOut();
	}

	public virtual void SetMissionIcon(string iconName)
    {
		// Both icon sprites start on the "_Off" variant. ActivateMission later switches only
		// m_MissionIconSprite to the plain name, and m_MissionIconSpriteOff stays off.
		m_MissionIconName					= iconName;
		m_MissionIconSprite.SwitchSprite(m_MissionIconName + MISSION_OFF);
		m_MissionIconSpriteOff.SwitchSprite(m_MissionIconName + MISSION_OFF);
    }

	public virtual void ActivateMission()
	{
		m_MissionBaseSprite.SwitchSprite(MISSION_SCREEN_NAME);
		m_MissionIconSprite.SwitchSprite(m_MissionIconName);
		m_Hint.StartHint();
	}

	public virtual void DeactivateMission()
	{
		m_MissionBaseSprite.SwitchSprite(MISSION_SCREEN_NAME + MISSION_OFF);
		m_MissionIconSprite.SwitchSprite(m_MissionIconName + MISSION_OFF);
		m_Hint.StopHint();
	}
	
	public virtual void StopGlow()
	{
		m_Hint.StopHint();
	}
	#endregion
}
