/*
 * Plays a collection of voiceovers in list order from a position that Reset rewinds to the start.
 * Current reads the item at that position, while Next and Previous only peek at its neighbours;
 * the position moves only when a member is assigned to Current. The audio clip and duration come
 * from a cached current item, filled from the position on first use. Looping makes neighbour
 * lookups wrap past the list ends instead of returning null.
 */
using System.Collections.Generic;
using UnityEngine;
using TelraTia.Voiceovers.VoiceoverResources;

namespace TelraTia.Voiceovers.VoiceoverResources {
    [CreateAssetMenu(fileName = "VoiceoverSequence", menuName = "ScriptableObjects/Voiceovers/VoiceoverSequence", order = 0)] 
    public class VoiceoverSequence : VoiceoverResourceCollection {
        //
        // Fields
        //

        [Header("Voiceover Sequence")]

        [SerializeField] [Tooltip("Should m_Voiceovers wrap around (true) or return null (false) once " +
                                  "all voiceovers have been played?")]
        private bool m_IsLooping;

        /// <summary>
        /// Position in m_Voiceovers; set to 0 by Reset and otherwise changed only by
        /// SetCurrentVoiceover.
        /// </summary>
        private int m_CurrentIndex;
        
        //
        // Properties
        //
        
        override public VoiceoverResource Current {
            get { return this.GetCurrentVoiceover(); }
            set { this.SetCurrentVoiceover(value); }
        }

        public VoiceoverResource First {
            get { return this.GetFirstVoiceover(); }
        }

        public VoiceoverResource Last {
            get { return this.GetLastVoiceover(); }
        }

        public bool IsCurrentFirst {
            // Uses the value-based == overload, so an equal but distinct asset also counts; with
            // an empty list both sides are null and this is true.
            get { return this.Current == this.First; }
        }

        public bool IsCurrentLast {
            get { return this.Current == this.Last; }
        }

        public bool IsLooping {
            get { return m_IsLooping; }
            set { m_IsLooping = value; }
        }
        
        //
        // Methods
        //

		public override bool Equals(object obj) {
			VoiceoverSequence other = obj as VoiceoverSequence;
			
			if (other == null) {
				return false;
			}
			
			bool result = base.Equals(obj);
			// The position is not compared, so two sequences at different points in playback are
			// still equal, matching GetHashCode.
			result &= (this.IsLooping == other.IsLooping);

			return result;
		}

        public override int GetHashCode() {
		    int result = ARBITRARY_PRIME_1;

		    result = result * ARBITRARY_PRIME_2 + base.GetHashCode();
		    result = result * ARBITRARY_PRIME_2 + this.IsLooping.GetHashCode();

		    return result;
		}

        public static bool operator ==(VoiceoverSequence a, VoiceoverSequence b) {
		    // If both are null, or both are same instance, return true
		    if (ReferenceEquals(null, a)) {
			    return ReferenceEquals(null, b);
		    }

		    // Return true if the fields match
		    return a.Equals(b);
		}

        public static bool operator !=(VoiceoverSequence a, VoiceoverSequence b)
        {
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
			
			// Editor edits rewind the sequence to its first item and reset the contained
			// resources.
			this.Reset();
        }
		
		public override void Reset() {
			base.Reset();
			m_CurrentIndex = 0;
		}
		
        public override void OnEnded() {}
        public override void OnStarted() {}

		protected override AudioClip GetAudioClip() {
			// The cached item is filled from the position only while null; it stays until Reset or
			// SetCurrentVoiceover replaces it.
			if (m_CurrentVoiceover == null) {
				m_CurrentVoiceover = this.GetCurrentVoiceover();
			}
			
			if (m_CurrentVoiceover != null) {
				return m_CurrentVoiceover.AudioClip;
			}
			
			return null;
        }
		
		protected override VoiceoverResource GetNextVoiceover() {
			// Peeks at the item after the position without advancing it; callers move on by
			// assigning the result to Current.
			return this.GetNextItem<VoiceoverResource>(m_Voiceovers, m_CurrentIndex, m_IsLooping);
		}
		
		protected override VoiceoverResource GetPreviousVoiceover() {
			return this.GetPreviousItem<VoiceoverResource>(m_Voiceovers, m_CurrentIndex, m_IsLooping);
		}
		
		protected override float GetPlaybackDuration() {
			// Same lazy fill as GetAudioClip; an empty sequence or an out-of-range position
			// reports zero seconds.
			if (m_CurrentVoiceover == null) {
				m_CurrentVoiceover = this.GetCurrentVoiceover();
			}
			
			if (m_CurrentVoiceover != null) {
				return m_CurrentVoiceover.PlaybackDuration;
			}
			
			return 0.0f;
		}
        
        private VoiceoverResource GetCurrentVoiceover() {
            return (m_CurrentIndex >= 0 && m_CurrentIndex < m_Voiceovers.Count)
                ? m_Voiceovers[m_CurrentIndex]
                : null;
        }

        private VoiceoverResource GetFirstVoiceover() {
            return (m_Voiceovers.Count > 0) ? m_Voiceovers[0] : null;
        }
        
        private VoiceoverResource GetLastVoiceover() {
            return (m_Voiceovers.Count > 0) ? m_Voiceovers[m_Voiceovers.Count - 1] : null;
        }
        
        private T GetNextItem<T>(List<T> list, int index, bool isLooping = false) 
				where T : UnityEngine.Object {
			
			// An index past the end yields null even when looping.
			if (list == null || list.Count == 0 || index >= list.Count) {
				return null;
			}
			
			int nextIndex = index + 1;
			
			if (isLooping) {
				// Example with three items at index 2: 3 % 3 wraps to 0, the first item; without
				// looping, 3 fails the range check below and null is returned.
				nextIndex = nextIndex % list.Count;
			}
			
			if (nextIndex >= 0 && nextIndex < list.Count) {
				return list[nextIndex];
			}
			else {
				return null;
			}
		}
		
		private T GetPreviousItem<T>(List<T> list, int index, bool isLooping = false) 
				where T : UnityEngine.Object {
			
			if (list == null || list.Count == 0 || index < 0) {
				return null;
			}
			
			int prevIndex = index - 1;
			
			// Only the step below zero wraps: at index 0 in a list of three, looping gives index
			// 2, otherwise -1 returns null.
			if (isLooping && prevIndex < 0) {
				prevIndex = list.Count - 1;
			}
			
			if (prevIndex >= 0 && prevIndex < list.Count) {
				return list[prevIndex];
			}
			else {
				return null;
			}
		}
	
		private void SetCurrentVoiceover(VoiceoverResource resource) {
			// IndexOf matches through the overridden Equals, so the first value-equal item is
			// chosen; a resource not found leaves the position and cached item unchanged.
			int index = m_Voiceovers.IndexOf(resource);
			
			if (index >= 0 && index < m_Voiceovers.Count) {
				m_CurrentIndex = index;
				m_CurrentVoiceover = m_Voiceovers[m_CurrentIndex];
			}
		}
    }
}
