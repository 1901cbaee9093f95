/*
 * Shows a life total as a row of animated hearts, each holding two life points and shown full,
 * half or hidden. UpdateLifeCount fills hearts from the end of m_AnimatedHearts toward index 0,
 * pops in any heart that was hidden with a scale tween and a particle burst, and records the
 * total. GetNextEmptyHeartPos reads that recorded total. Awake must run first, since it builds the
 * particle shape and looping hash used by UpdateLifeCount.
 */
using UnityEngine;
using UnityEngine.UI;
using TelraTia.LandanoAnimations;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class LifeUIPanel : GameUIPanel
{
    #region Constants

    private readonly static Vector3 HEART_SCALE = new Vector3(0.75f, 0.75f, 0.75f);
    private const string HEART_ANIM_FULL = "FULL";
    private const string HEART_ANIM_HALF = "HALF";

    #endregion

    #region Serialized Fields

    [Space]
    [SerializeField]
    private ParticleSystem m_AddHeartParticle;
    [SerializeField]
    private List<LandanoAnimator> m_AnimatedHearts = new List<LandanoAnimator>();

    #endregion

    #region Public Properties

    public int LastLifeCount { get { return m_LastLifeCount; } }

    #endregion

    #region Fields

    private Hashtable m_WrapLoopAnimHash;
    /// <summary>
    /// ShapeModule writes through to m_AddHeartParticle, so setting arc here changes the live
    /// emitter.
    /// </summary>
    private ParticleSystem.ShapeModule m_ParticleShape;
    private int m_LastLifeCount = GameConstants.CHARACTER_MAX_LIVES;

    #endregion

    #region Unity Methods

    private void Awake()
    {
        m_ParticleShape = m_AddHeartParticle.shape;
        
        m_WrapLoopAnimHash = new Hashtable();
        m_WrapLoopAnimHash.Add(LandanoAnimator.eAnimationParameters.WRAP_MODE, WrapMode.Loop);
    }

    #endregion

    #region Public Methods

    public void UpdateLifeCount( int lifeTotal )
    {
        int checkLifeTotal;
        string animName = HEART_ANIM_HALF;
        bool newHeart = false;
        bool activeHeart = false;
        bool wholeHeart = false;

        // Counts down hearts before the last lit one: 4 gives 1 with whole hearts, 3 gives 1
        // ending on a half.
        if (lifeTotal % 2 == 0)
        {
            wholeHeart = true;
            checkLifeTotal = (lifeTotal / 2) - 1;
        }
        else
        {
            checkLifeTotal = (lifeTotal-1) / 2;
        }

        for (int i = m_AnimatedHearts.Count-1; i >= 0; i--)
        {
            // Reset holders
            newHeart = false;
            activeHeart = false;

            // With 3 lives and three hearts, index 2 sees 1 and is FULL, index 1 sees 0 and is
            // HALF, and index 0 sees -1 and hides.
            if(wholeHeart && checkLifeTotal >= 0 || !wholeHeart && checkLifeTotal > 0)
            {
                animName = HEART_ANIM_FULL;
                activeHeart = true;
            }
            else if(!wholeHeart && checkLifeTotal == 0)
            {
                animName = HEART_ANIM_HALF;
                activeHeart = true;
            }
            
            // Only a heart hidden before this call counts as new, so repeating the same total
            // plays no pop effect.
            if (activeHeart && !m_AnimatedHearts[i].gameObject.activeSelf)
            {
                // Heart was not active before ~ Add Heart!
                newHeart = true;
            }
            
            checkLifeTotal--;

            // Set HEART Anim State
            if (activeHeart)
            {
                m_AnimatedHearts[i].gameObject.SetActive(true);
                m_AnimatedHearts[i].Play(animName, m_WrapLoopAnimHash);
                
                if(newHeart)
                {
                    // Play Effect
                    m_AnimatedHearts[i].transform.localScale = Vector3.zero;
                    m_AnimatedHearts[i].transform.DOScale( HEART_SCALE, 0.3f ).SetEase(Ease.OutBack);
                    PositionAndPlayEffect(m_AnimatedHearts[i].transform.localPosition, 360);
                }
            }
            else
            {
                m_AnimatedHearts[i].gameObject.SetActive(false);
            }
        }

        m_LastLifeCount = lifeTotal;
    }

    public Vector3 GetNextEmptyHeartPos()
    {
        // A recorded total of 0 or 1 gives index 2, 2 or 3 gives 1, and anything else gives 0,
        // matching the back-to-front fill order.
        int nextHeartIndex = m_LastLifeCount / 2;
        
        if(nextHeartIndex != 1)
        {
            nextHeartIndex = (nextHeartIndex == 0) ? 2 : 0;
        }

        return m_AnimatedHearts[nextHeartIndex].transform.position;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// One shared particle system is moved to each new heart, so a later call relocates it.
    /// </summary>
    private void PositionAndPlayEffect( Vector3 localPosition, float arcAngle )
    {
        m_AddHeartParticle.transform.localPosition = localPosition;
        m_ParticleShape.arc = arcAngle;

        m_AddHeartParticle.Play();
    }

    #endregion
}
