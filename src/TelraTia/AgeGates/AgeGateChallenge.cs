using System;

namespace TelraTia.AgeGates
{
    /// <summary>
    /// A challenge the player answers to pass an age gate. Reset makes a new title, prompt and
    /// answer.
    /// </summary>
    public abstract class AgeGateChallenge
    {
        public enum eResponse
        {
            NONE,
            SUCCESS,
            FAILURE
        }

        protected string m_Title;
        protected string m_Prompt;

        /// <summary>
        /// Calls back SUCCESS for a valid response, else FAILURE.
        /// </summary>
        public virtual void Attempt(string value, Action<eResponse> responseCallback)
        {
            eResponse response = IsValidResponse(value) ? eResponse.SUCCESS : eResponse.FAILURE;

            if (responseCallback != null)
            {
                responseCallback(response);
            }
        }

        public abstract bool IsValidResponse(string input);

        public abstract void Reset();

        protected string GetLocalizedString(string key)
        {
            return AgeGateUtilities.GetLocalizedString(key);
        }
    }
}
