/*
 * Turns a typed age of up to two characters into a saved birth year, asks the advertising helper
 * to refresh its underage status, and then reports success.
 */
using TelraTia.AgeGates;
using System;
using UnityEngine;

namespace TelraTia.AgeGates.Challenges
{
    public class MixedAudienceChallenge : AgeGateChallenge
	{
        public const int AGE_STRING_LENGTH = 2;

        public override void Attempt(string value, Action<eResponse> responseCallback)
		{            
            eResponse response = eResponse.NONE;

            if (IsValidResponse(value))
            {
                int currentYear = System.DateTime.Now.Year;     
                int inputAge = int.Parse(value);
                // The birth year is derived from the clock's current year only, so age 30 entered
                // in year Y saves Y - 30 whether or not the birthday has passed.
                int birthYear = currentYear - inputAge;

                SaveManager.Instance.Save("BIRTHYEAR", birthYear);
                AdvertisementHelper.UpdateUnderageStatus();

                response = eResponse.SUCCESS;
            }

            // Only SUCCESS is ever assigned, so the callback fires just for valid input, and
            // rejected input gets no callback at all.
            if (response != eResponse.NONE && responseCallback != null)
            {                
                responseCallback(response);
            }
        }  

        public override bool IsValidResponse(string input)
        {            
            return !string.IsNullOrEmpty(input) && input.Length <= AGE_STRING_LENGTH;
        }

        public override void Reset()
        {
            // Generate title & prompt
            m_Title = GetLocalizedString("AGEGATE_DISABLE_ADS");
            m_Prompt = GetLocalizedString("AGEGATE_AGE");
        }
    }
}
