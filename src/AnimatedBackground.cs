/*
 * Scrubs a background animation by the object's world x position: while x lies between 1900 and
 * -1900, each frame sets the animation's normalized time from that x, and near the middle sets
 * local z to 0.01.
 */
using UnityEngine;
using DG.Tweening;
using BunnyRabbit.Game.Players;

public class AnimatedBackground : MonoBehaviour
{
	protected const string ANIMATION_NAME = "Anim";
	protected const float ANIMATION_HALF_SIZE = 700;
	protected const float START_ANIMATION_POSITION_X = 1900;
	protected const float END_ANIMATION_POSITION_X = -1900;
	[SerializeField]
	protected Animator m_Animator;
	protected AnimationDataController.PlayerAnimationData m_BuildingAnim;
	public float AnimationDistance
	{
		get
		{
			return Mathf.Abs(END_ANIMATION_POSITION_X - START_ANIMATION_POSITION_X);
		}
	}
	protected virtual void Update()
	{
		if(transform.position.x <= START_ANIMATION_POSITION_X)
		{
			if(transform.position.x >= END_ANIMATION_POSITION_X)
			{
				// For example, x=1900 gives 0, x=0 gives 0.5 and x=-1900 gives 1.
				float current = 1 - Mathf.Clamp01((transform.position.x + START_ANIMATION_POSITION_X) / AnimationDistance);
				
				m_Animator.Play(ANIMATION_NAME, -1, current);
				
				// This holds for x between -380 and 380.
				if(current > 0.4f && current < 0.6f)
				{
					Vector3 localPosition = transform.localPosition;
					localPosition.z = 0.01f;
					
					transform.localPosition = localPosition;
				}
			}
		}
	}
	protected virtual void OnDestroy()
	{
		
	}
	public virtual void Init()
	{
		m_Animator.Play(ANIMATION_NAME);
	}
}
