/*
 * Builds a random digit code, shows it as comma-separated localized number words, and accepts only
 * input that matches the code exactly. Reset must run first to create the answer; until then
 * Attempt ignores all input. Length sets how many digits the next Reset produces.
 */
using TelraTia.AgeGates;
using System;
using System.Text;
using UnityEngine;

namespace TelraTia.AgeGates.Challenges
{
    public class SequenceChallenge : AgeGateChallenge
    {
        public const string NAME = "SEQUENCE";

        private string m_Answer;
        private int m_Length = 4;        

        public int Length
        {
            get
            {
                return m_Length;
            }
            set
            {
                m_Length = value;
            }
        }
        
        public override void Attempt(string value, Action<AgeGateChallenge.eResponse> responseCallback)
        {
            // Only input as long as the answer reaches the base Attempt; any other input returns
            // here without a callback.
            if (!string.IsNullOrEmpty(m_Answer) && !string.IsNullOrEmpty(value) && value.Length == m_Answer.Length)
            {
                base.Attempt(value, responseCallback);
            }
        }

        public override void Reset()
        {
            m_Answer = CreateAnswer();
            m_Prompt = CreatePrompt(m_Answer);

            // Generate title
            m_Title = GetLocalizedString(LocalizationKeys.TITLE);
        }

        public override bool IsValidResponse(string input)
        {
            return input == m_Answer;
        }

        // Take 'Length' number of random numerals and format into a string (i.e. "1234").
        private string CreateAnswer()
        {
            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < m_Length; i++)
            {
                // Range with int arguments excludes the upper bound, so each digit is 0 to 9, and
                // a Length of 4 might give an answer such as "0372".
                int number = UnityEngine.Random.Range(0, 10);
                builder.AppendFormat(string.Format("{0}", number));
            }

            return builder.ToString();
        }       
        
        // Return localized written numeral
        private string CreatePrompt(string answer)
        {
            string result = string.Empty;

            if(!string.IsNullOrEmpty(answer))
            {
                char[] characters = answer.ToCharArray();
                StringBuilder builder = new StringBuilder();

                for(int i = 0; i < characters.Length; i++)
                {
                    // Each digit becomes a key such as "AGEGATE_7", and digits whose lookup
                    // returns empty text are left out of the prompt.
                    string key = string.Format(LocalizationKeys.WRITTEN_NUMERAL_FORMAT, characters[i].ToString());
                    string localized = AgeGateUtilities.GetLocalizedString(key);

                    if(!string.IsNullOrEmpty(localized))
                    {
                        builder.AppendFormat("{0}, ", localized);
                    }
                }

                result = builder.ToString();
                // Trimming removes the trailing ", " left by the last word, so "one, two, "
                // becomes "one, two".
                result = result.Trim(new char[] { ' ', ',' });
            }

            return result;
        }
        
        private static class LocalizationKeys
        {
            public const string TITLE = "AGEGATE_NUMBERS";

            public const string WRITTEN_NUMERAL_FORMAT = "AGEGATE_{0}";
        }
    }
}
