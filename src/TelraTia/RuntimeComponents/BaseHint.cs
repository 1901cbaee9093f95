using UnityEngine;

namespace TelraTia.RuntimeComponents
{
    /// <summary>
    /// Base of the hints. Awake initializes the hint and StartHint starts its behaviour; the
    /// behaviour reports its end through OnHintBehaviourEnded (reached by name from a tween's
    /// completion message), which ends the hint. StopHint cancels it. Subclasses override the steps.
    /// </summary>
    public class BaseHint : MonoBehaviour
    {
        #region Unity Methods

        protected virtual void Awake()
        {
            InitializeHint();
        }

        protected virtual void Update()
        {
        }

        #endregion

        #region Public Methods

        public virtual void StartHint()
        {
            StartHintBehaviour();
        }

        public virtual void StopHint()
        {
        }

        public virtual void EndHint()
        {
        }

        #endregion

        #region Hint Behaviour

        protected virtual void InitializeHint()
        {
        }

        protected virtual void StartHintBehaviour()
        {
        }

        protected virtual void OnHintBehaviourEnded()
        {
            EndHint();
        }

        #endregion
    }
}
