using UnityEngine;

namespace TelraTia.RuntimeComponents
{
    /// <summary>
    /// Base of the hints. StartHint starts the hint behaviour, after m_StartDelay seconds when one is
    /// set; the behaviour reports its end through OnHintBehaviourEnded (reached by name from a tween's
    /// completion message), which ends the hint. StopHint cancels it.
    /// </summary>
    public class BaseHint : MonoBehaviour
    {
        #region Attributes

        [SerializeField]
        protected float m_StartDelay = 0.0f;

        protected bool m_IsHintRunning;
        protected float m_DelayLeft;

        #endregion

        #region Unity Methods

        protected virtual void Awake()
        {
            InitializeHint();
        }

        protected virtual void Update()
        {
            if (m_IsHintRunning && m_DelayLeft > 0.0f)
            {
                m_DelayLeft -= Time.deltaTime;

                if (m_DelayLeft <= 0.0f)
                {
                    StartHintBehaviour();
                }
            }
        }

        #endregion

        #region Public Methods

        public virtual void StartHint()
        {
            m_IsHintRunning = true;
            m_DelayLeft = m_StartDelay;

            if (m_DelayLeft <= 0.0f)
            {
                StartHintBehaviour();
            }
        }

        public virtual void StopHint()
        {
            m_IsHintRunning = false;
            m_DelayLeft = 0.0f;
        }

        public virtual void EndHint()
        {
            m_IsHintRunning = false;
            m_DelayLeft = 0.0f;
        }

        #endregion

        #region Hint Behaviour

        protected virtual void InitializeHint()
        {
            m_IsHintRunning = false;
            m_DelayLeft = 0.0f;
        }

        protected virtual void StartHintBehaviour()
        {
            m_DelayLeft = 0.0f;
        }

        protected virtual void OnHintBehaviourEnded()
        {
            EndHint();
        }

        #endregion
    }
}
