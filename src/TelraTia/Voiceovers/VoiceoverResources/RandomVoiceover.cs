using System.Collections.Generic;
using TelraTia.Voiceovers.VoiceoverResources;
using UnityEngine;

namespace TelraTia.Voiceovers.VoiceoverResources {
    [CreateAssetMenu(fileName = "RandomVoiceover", menuName = "ScriptableObjects/Voiceovers/RandomVoiceover", order = 0)] 
    public class RandomVoiceover : VoiceoverResourceCollection {
		/// <summary>
		/// ALL shares value 0 with DEFAULT, so an unset or zero field means ALL.
		/// </summary>
		public enum eDisableMode {
			DEFAULT = 0,
			ALL = eDisableMode.DEFAULT,
			INDIVIDUAL,
		}
		
		/// <summary>
		/// EXHAUSTIVE shares value 0 with DEFAULT, so every check against DEFAULT also matches
		/// EXHAUSTIVE.
		/// </summary>
		public enum eRandomMode {
			DEFAULT = 0,
			EXHAUSTIVE = eRandomMode.DEFAULT,
			PREVIOUS_EXCLUDED,
			PREVIOUS_INCLUDED,
		}
		
		//
		// Fields
		//
		
		[Header("Random Voiceover")]
		
		[SerializeField]
		[Tooltip("If disable duration is specified, should all VoiceoverResources be disabled (ALL) or " +
			     "only the one played (INDIVIDUAL)?")]
		private eDisableMode m_DisableMode;
		
		[SerializeField]
		[Tooltip("When selecting a random item, should the previous item be selectable (PREVIOUS_INCLUDED) " +
			     "or not (PREVIOUS_EXCLUDED); or, should each item be removed from the random pool once " +
			     "selected (EXHAUSTIVE)?")]
		private eRandomMode m_RandomMode;
		
		/// <summary>
		/// Pool and previous pick are runtime state only. Reset clears both, so editing the list in
		/// the inspector restarts the cycle.
		/// </summary>
		private VoiceoverResource m_PreviousVoiceover;
		private List<VoiceoverResource> m_RandomPool = new List<VoiceoverResource>();
		
		//
		// Properties
		//
		
		/// <summary>
		/// Mode used when disabling this VoiceoverResource.
		/// </summary>
		public eDisableMode DisableMode {
			get { return m_DisableMode; }
			set { m_DisableMode = value; }
		}
		
		/// <summary>
		/// Mode used when selecting a random item.
		/// </summary>
		public eRandomMode RandomMode {
			get { return m_RandomMode; }
			set { m_RandomMode = value; }
		}
		
		//
		// Methods
		//
		
		public override bool Equals(object obj) {
			RandomVoiceover other = obj as RandomVoiceover;
			
			if (other == null) {
				return false;
			}
			
			bool result = base.Equals(obj);
			result &= (this.DisableMode == other.DisableMode);
			result &= (this.RandomMode == other.RandomMode);
			
			return result;
		}

        public override int GetHashCode() {
		    int result = ARBITRARY_PRIME_1;
        
		    result = result * ARBITRARY_PRIME_2 + base.GetHashCode();
		    result = result * ARBITRARY_PRIME_2 + new { DisableMode, RandomMode }.GetHashCode();
        
		    return result;
		}

        public static bool operator ==(RandomVoiceover a, RandomVoiceover b) {
		    // If both are null, or both are same instance, return true
		    if (ReferenceEquals(null, a)) {
			    return ReferenceEquals(null, b);
		    }
        
		    // Return true if the fields match
		    return a.Equals(b);
		}

        public static bool operator !=(RandomVoiceover a, RandomVoiceover b) {
		    // If both are null, or both are same instance, return false
		    if (ReferenceEquals(null, a)) {
			    return !ReferenceEquals(null, b);
		    }
        
		    if (ReferenceEquals(null, b)) {
			    return !ReferenceEquals(null, a);
		    }
        
		    // Return true if the fields differ
		    return !a.Equals(b);
		}

		protected override void OnValidate() {
			base.OnValidate();
			
		    this.Reset();
        }
		
		public override void Reset() {
			base.Reset();
			
		    m_PreviousVoiceover = null;
			m_RandomPool.Clear();
		}
		
		/// <summary>
		/// A pick is made only when nothing is current, so repeated reads return the same clip
		/// until Next advances.
		/// </summary>
		protected override AudioClip GetAudioClip() {
			if (m_CurrentVoiceover == null) {
				m_CurrentVoiceover = this.GetNextVoiceover();
			}
			return (m_CurrentVoiceover != null) ? m_CurrentVoiceover.AudioClip : null;
		}
		
		/// <summary>
		/// Example with A, B, C in EXHAUSTIVE mode: it picks A, then B from {B, C}, then C. The
		/// pool then empties and is refilled, and C is held back for the first pick only, so the new
		/// cycle cannot start with C.
		/// </summary>
		protected override VoiceoverResource GetNextVoiceover() {
			m_PreviousVoiceover = m_CurrentVoiceover;
			
			// A single item is returned every time, since excluding it as the previous pick would
			// leave nothing to choose.
			if (m_Voiceovers.Count == 1) {
				m_CurrentVoiceover = m_Voiceovers[0];
				return m_CurrentVoiceover;
			}
			
			if (m_RandomMode == eRandomMode.EXHAUSTIVE && m_PreviousVoiceover != null) {
				m_RandomPool.Remove(m_PreviousVoiceover);
			}
			
			bool isNewCycle = (m_RandomPool.Count == 0 && m_RandomMode == eRandomMode.EXHAUSTIVE);
			// PREVIOUS_EXCLUDED rebuilds the pool on every call. PREVIOUS_INCLUDED fills it once
			// and never removes from it, so each pick draws from all items.
			if (m_RandomPool.Count == 0 || m_RandomMode == eRandomMode.PREVIOUS_EXCLUDED) {
				m_RandomPool.Clear();
				m_RandomPool.AddRange(m_Voiceovers);
			}
			
			if (m_RandomMode == eRandomMode.DEFAULT || m_RandomMode == eRandomMode.PREVIOUS_EXCLUDED) {
				if (m_PreviousVoiceover != null) {
					m_RandomPool.Remove(m_PreviousVoiceover);
				}
			}
			
			// The int overload excludes the max. On an empty pool it yields 0, which the bound
			// check below turns into null.
			int randomIndex = Random.Range(0, m_RandomPool.Count);
			
			if (randomIndex < m_RandomPool.Count) {
				m_CurrentVoiceover = m_RandomPool[randomIndex];
				if (isNewCycle && m_PreviousVoiceover != null) {
					m_RandomPool.Add(m_PreviousVoiceover);
				}
				return m_CurrentVoiceover;
			}
			
			return null;
		}
		
		protected override VoiceoverResource GetPreviousVoiceover() {
			return m_PreviousVoiceover;
		}
		
		/// <summary>
		/// Start and end are forwarded to the chosen item so it can handle its own clip.
		/// </summary>
		public override void OnEnded() {
			if (m_CurrentVoiceover != null) {
				m_CurrentVoiceover.OnEnded();
			}
        }
		
		public override void OnStarted() {
			if (m_CurrentVoiceover != null) {
				m_CurrentVoiceover.OnStarted();
			}
        }
    }
}
