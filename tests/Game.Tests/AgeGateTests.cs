/*
 * Exercises three age-gate challenges through Reset and Attempt, reading each challenge's m_Title
 * and m_Prompt fields to work out the expected answer. Every callback response lands in
 * m_Responses in arrival order. An input that yields no callback therefore shows up as a missing
 * entry, not as a FAILURE.
 */
using System.Collections.Generic;
using TelraTia.AgeGates;
using TelraTia.AgeGates.Challenges;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AgeGateTests : EngineTest
    {
        private readonly List<AgeGateChallenge.eResponse> m_Responses = new List<AgeGateChallenge.eResponse>();

        private void Attempt(AgeGateChallenge challenge, string value)
        {
            challenge.Attempt(value, m_Responses.Add);
        }

        [Fact]
        public void MultiplicationChallengeChecksTheProduct()
        {
            LocalizationManager manager = LocalizationManager.Instance;
            var challenge = new MultiplicationChallenge();
            challenge.Reset();
            // The prompt reads 'a x b = ?', so the two factors sit at indexes 0 and 2 after
            // splitting on spaces; '7 x 6 = ?' gives the answer '42'.
            string[] parts = Get<string>(challenge, "m_Prompt").Split(' ');
            Assert.Equal(new[] { "x", "=", "?" }, new[] { parts[1], parts[3], parts[4] });
            string answer = (int.Parse(parts[0]) * int.Parse(parts[2])).ToString();
            Assert.Equal("Ask a grown-up to solve this", Get<string>(challenge, "m_Title"));

            Attempt(challenge, answer);
            // Three attempts give only two responses, so one of the two wrong inputs here gets no
            // callback at all.
            Attempt(challenge, new string('0', answer.Length));
            Attempt(challenge, answer + "0");
            Assert.Equal(new[] { AgeGateChallenge.eResponse.SUCCESS, AgeGateChallenge.eResponse.FAILURE }, m_Responses);
        }

        [Fact]
        public void SequenceChallengePromptsLocalizedDigits()
        {
            // Only the digits 0 to 4 get words, so the prompt can name some digits of the answer
            // and not others.
            Resources.Register("Localization/Strings", new TextAsset(
                "{\"EN\": {\"AGEGATE_NUMBERS\": \"Type\", \"AGEGATE_0\": \"zero\", \"AGEGATE_1\": \"one\", \"AGEGATE_2\": \"two\", \"AGEGATE_3\": \"three\", \"AGEGATE_4\": \"four\"}}"));
            new GameObject("Localization").AddComponent<LocalizationManager>();
            var challenge = new SequenceChallenge { Length = 6 };
            challenge.Reset();
            string answer = Get<string>(challenge, "m_Answer");
            var words = new List<string>();
            foreach (char digit in answer)
            {
                if (digit < '5') words.Add(new[] { "zero", "one", "two", "three", "four" }[digit - '0']);
            }
            // The answer must hold at least one named digit and at least one unnamed one; for an
            // answer '305718' the prompt would be 'three, zero, one'.
            Assert.InRange(words.Count, 1, answer.Length - 1);
            Assert.Equal(string.Join(", ", words), Get<string>(challenge, "m_Prompt"));
            Assert.Equal("Type", Get<string>(challenge, "m_Title"));

            Attempt(challenge, answer);
            // Drops the first digit and appends 9, or 0 when the first digit is 9, so '305718'
            // becomes '057189'. The length stays the same, and the result can never equal the
            // answer.
            Attempt(challenge, answer.Substring(1) + (answer[0] == '9' ? "0" : "9"));
            Assert.Equal(new[] { AgeGateChallenge.eResponse.SUCCESS, AgeGateChallenge.eResponse.FAILURE }, m_Responses);
        }

        [Fact]
        public void MixedAudienceChallengeSavesTheBirthYear()
        {
            LocalizationManager manager = LocalizationManager.Instance;
            var challenge = new MixedAudienceChallenge();
            challenge.Reset();
            Assert.Equal(new[] { "Disable ads", "How old are you?" }, new[] { Get<string>(challenge, "m_Title"), Get<string>(challenge, "m_Prompt") });

            // Neither an empty answer nor an age of 100 is accepted, and neither one gets a
            // response.
            Attempt(challenge, "");
            Attempt(challenge, "100");
            Assert.Empty(m_Responses);

            Attempt(challenge, "30");
            // An age of 30 stores the current year minus 30 as BIRTHYEAR; an age of 8 then turns
            // IsUnderage on.
            Assert.Equal(System.DateTime.Now.Year - 30, PlayerPrefs.GetInt("BIRTHYEAR"));
            Assert.False(AdvertisementHelper.IsUnderage);
            Attempt(challenge, "8");
            Assert.True(AdvertisementHelper.IsUnderage);
            Assert.Equal(new[] { AgeGateChallenge.eResponse.SUCCESS, AgeGateChallenge.eResponse.SUCCESS }, m_Responses);
        }
    }
}
