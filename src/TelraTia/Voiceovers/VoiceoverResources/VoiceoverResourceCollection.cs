using System.Collections.Generic;
using UnityEngine;

namespace TelraTia.Voiceovers.VoiceoverResources {
    /// <summary>
    /// Abstract base class for VoiceoverResource collections.
    /// </summary>
    public abstract class VoiceoverResourceCollection : VoiceoverResource {
	        
        //
        // Fields
        //

        [Header("Voiceover Resource Collection")]

        [SerializeField] [Tooltip("The VoiceoverResources contained within the collection.")]
        protected List<VoiceoverResource> m_Voiceovers = new List<VoiceoverResource>();
	
		/// <summary>
		/// Item most recently chosen by a subclass, cleared by Reset.
		/// </summary>
		protected VoiceoverResource m_CurrentVoiceover;

        //
        // Properties
        //

        /// <summary>
        /// Collection of VoiceoverResources.
        /// </summary>
        public virtual List<VoiceoverResource> Voiceovers {
            get { return m_Voiceovers; }
        }
	
		/// <summary>
		/// The current VoiceoverResource.
		/// </summary>
		public virtual VoiceoverResource Current {
			get { return m_CurrentVoiceover; }
			set { m_CurrentVoiceover = value; }
		}

        /// <summary>
        /// Gets the next VoiceoverResource, dependent on current mode.
        /// </summary>
        public virtual VoiceoverResource Next {
            // Each read calls GetNextVoiceover. In RandomVoiceover that makes a new pick, so two
            // reads can yield different items.
            get { return this.GetNextVoiceover(); }
        }

        public virtual VoiceoverResource Previous {
            get { return this.GetPreviousVoiceover(); }
        }

        //
        // Methods
        //
        
		protected abstract VoiceoverResource GetNextVoiceover();
		protected abstract VoiceoverResource GetPreviousVoiceover();

		public override bool Equals(object obj) {
			VoiceoverResourceCollection other = obj as VoiceoverResourceCollection;
			
			if (other == null) {
				return false;
			}
			
			bool result = base.Equals(obj);
			
			// Because collection may be lists, which are reference types.
			if (m_Voiceovers != null && other.Voiceovers != null
				&& m_Voiceovers.Count == other.Voiceovers.Count) {
				
				for (int i = 0; i < m_Voiceovers.Count; i++) {
					// Both sides are typed VoiceoverResource, so this uses the content-based
					// operator and, through the virtual Equals, each item's own comparison. Item
					// order matters.
					result &= (m_Voiceovers[i] == other.Voiceovers[i]);
				}
			} 
			else {
				// A null list on either side, or differing counts, makes the collections unequal.
				result = false;
			}
			
			return result;
		}

        public override int GetHashCode() {
		    int result = ARBITRARY_PRIME_1;
		    result = result * ARBITRARY_PRIME_2 + base.GetHashCode();
        
			for (int i = 0; i < m_Voiceovers.Count; i++) {
				var element = m_Voiceovers[i];
				// Multiplying even for null items keeps positions distinct, so [null, A] and [A,
				// null] hash differently.
				result = result * ARBITRARY_PRIME_2;
				
				if (element != null) {
					result += element.GetHashCode();
				}
			}
        
		    return result;
		}

        public static bool operator ==(VoiceoverResourceCollection a, VoiceoverResourceCollection b) {
		    // If both are null, or both are same instance, return true
		    if (ReferenceEquals(null, a)) {
			    return ReferenceEquals(null, b);
		    }
        
		    // Return true if the fields match
		    return a.Equals(b);
		}

        public static bool operator !=(VoiceoverResourceCollection a, VoiceoverResourceCollection b) {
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

		public override void Reset() {
			base.Reset();
			
			m_CurrentVoiceover = null;
			
			// Resetting cascades to nested items, including nested collections.
			for (int i = 0; i < m_Voiceovers.Count; i++) {
				var element = m_Voiceovers[i];
				
				// Compared as a Unity object, so a destroyed asset counts as null.
				if ((Object)element != null) {
					element.Reset();
				}
			}
		}
    }
}
