/*
 * Loads a character's animated model as a child of this object and drives its animations. Load
 * plays the Start clip and then queues a looping Idle clip. RollOut plays the Play clip once. When
 * that clip ends, the delegate stored in m_OnRollOutAnimationDone is called. RemoveBotAnimator
 * destroys the loaded model.
 */
using UnityEngine;
using System.Collections;



public class CharacterSelectionBot : MonoBehaviour
{
	public delegate 						void	OnRollOutAnimationDone								();
	
	protected const string					IDLE_ANIMATION_NAME									= "Idle";
	protected const string					START_ANIMATION_NAME								= "Start";
	protected const string					ROLL_OUT_ANIMATION_NAME								= "Play";


	/// <summary>
	/// Set by the owning slot before RollOut is called; null means nothing is notified.
	/// </summary>
	public OnRollOutAnimationDone 			m_OnRollOutAnimationDone;
	
	#region PROTECTED VARIABLES
	protected TelraTia.LandanoAnimations.LandanoAnimator 		
											m_BotAnimator;
	protected GameEnums.eCharacters 		m_CharacterType;
	#endregion



	#region GETTERS
	public GameEnums.eCharacters CharacterType
	{
		get{ return m_CharacterType; }
	}
	#endregion

	#region PUBLIC METHODS
	public virtual void RollOut()
	{
		if(m_BotAnimator != null)
		{
			Hashtable args = new Hashtable();
			System.Action<string> onRollOutCompleteMethod = OnRollOutAnimationCompleted;
			
			// The clip-ended callback receives the clip's name, which OnRollOutAnimationCompleted
			// filters on.
			args.Add(TelraTia.LandanoAnimations.LandanoAnimator.eAnimationParameters.CLIP_ENDED_CALLBACK, onRollOutCompleteMethod);
			args.Add(TelraTia.LandanoAnimations.LandanoAnimator.eAnimationParameters.WRAP_MODE, WrapMode.Once);

			m_BotAnimator.Play(ROLL_OUT_ANIMATION_NAME, args);
		}
	}

	public virtual void Load(GameEnums.eCharacters characterType)
	{
		// The asset name comes from the enum's string through EnumToAssetName. The asset is loaded
		// under this transform, and the animator is taken from the returned object.
		m_BotAnimator								= GetComponent<ResourceAssetLoader.Loader>().LoadAndAssignAssetAsChildren(characterType.ToString().EnumToAssetName(), transform, 
																														true, true, true)
																						.GetComponent<TelraTia.LandanoAnimations.LandanoAnimator>();

		if(m_BotAnimator != null)
		{
			m_BotAnimator.PlayAutomatically			= false;

            // Start plays first. Idle is queued with Loop, so it follows Start and then repeats.
            m_BotAnimator.Play(START_ANIMATION_NAME, null);

            Hashtable idleAnimationParameters       = new Hashtable();
            idleAnimationParameters.Add(TelraTia.LandanoAnimations.LandanoAnimator.eAnimationParameters.QUEUE,              true);
            idleAnimationParameters.Add(TelraTia.LandanoAnimations.LandanoAnimator.eAnimationParameters.WRAP_MODE,          WrapMode.Loop);


            m_BotAnimator.Play(IDLE_ANIMATION_NAME, idleAnimationParameters);
		}

		m_CharacterType								= characterType;
	}

    public virtual void RemoveBotAnimator()
    {
        if(m_BotAnimator != null)
        {
            // Only the model object is destroyed. m_CharacterType keeps the last loaded type.
            Destroy(m_BotAnimator.gameObject);
        }
    }
    #endregion

    #region PROTECTED METHODS
    protected virtual void OnRollOutAnimationCompleted(string animationName)
    {
        // Only the end of the roll-out clip triggers the stored callback.
        if(animationName == ROLL_OUT_ANIMATION_NAME
        && m_OnRollOutAnimationDone != null)
        {
            m_OnRollOutAnimationDone();
        }
    }
    #endregion
}
