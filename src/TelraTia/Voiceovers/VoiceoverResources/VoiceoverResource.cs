using UnityEngine;

namespace TelraTia.Voiceovers.VoiceoverResources {
    /// <summary>
    /// 
    /// The responsibilities of this ScriptableObject include:
    /// (1) Exposing an inspector for all portions of the voiceover that shouldn't be hard-coded.
    /// For example, the length of voiceover, what voiceover file the receiver will play, etc. 
    /// (2) Act as a lookup for data used by Voiceover, meaning that having a data item change
    /// in this ScriptableObject will be reflected in all instances that reference (i.e., lookup)
    /// this ScriptableObject.
    /// 
    /// </summary>
    public abstract class VoiceoverResource : ScriptableObject {
	    /// <summary>
	    /// DEFAULT and MEDIUM are both 0. The named levels are spaced 1000 apart.
	    /// </summary>
	    public enum ePriority {
		    DEFAULT = 0,
		    VERY_LOW = -2000,
		    LOW = -1000,
		    MEDIUM = 0,
		    HIGH = 1000,
		    VERY_HIGH = 2000,
	    }
	    
	    /// <summary>
	    /// Hash seed and multiplier shared by all subclasses. Each level folds base.GetHashCode()
	    /// in as one term.
	    /// </summary>
	    protected const int ARBITRARY_PRIME_1 = 17;
	    protected const int ARBITRARY_PRIME_2 = 23;
	    
        //
        // Fields
        //
        
        [Header("Voiceover Resource")]

        [SerializeField] [Tooltip("The amount of time (in seconds) this voiceover will wait for before attempting to play.")]
        protected float m_DelayDuration;

        [SerializeField] [Tooltip("The amount of time (in seconds) this voiceover will be disabled for after it is played.")]
        protected float m_DisableDuration;
        
        [SerializeField] [Tooltip("The amount of time (in seconds) by which subsequent voiceovers should be delayed.")]
        protected float m_PostPlaybackDelayDuration;

        [SerializeField] [Tooltip("If enabled, the voiceover will be forced (priority will be ignored).")]
        protected bool m_IsForced;

        [SerializeField] [Tooltip("Should the voiceover be queued if another voiceover currently is playing?")]
        protected bool m_IsQueueable;

        [SerializeField] [Tooltip("The priority of the voiceover. Higher priority voiceovers will interrupt " +
                                  "those of lower priority.")]
        protected ePriority m_Priority;
        
        /// <summary>
        /// Copy of the Unity object name, refreshed by Reset and OnValidate and taken on first read
        /// where those editor callbacks never ran. It stands in for the object reference in
        /// equality and hashing.
        /// </summary>
        private string m_Name;
        
        //
        // Properties
        //

        /// <summary>
        /// Priority of this VoiceoverResource.
        /// </summary>
        public virtual ePriority Priority {
            get { return m_Priority; }
            set { m_Priority = value; }
        }

        /// <summary>
        /// Expected AudioClip of this VoiceoverResource.
        /// </summary>
        public virtual AudioClip AudioClip {
            // Not a stored value: each read calls GetAudioClip, which in Voiceover may load from
            // Resources.
            get { return this.GetAudioClip(); }
        }

        /// <summary>
        /// Flag for whether this VoiceoverResource should be forced or not.
        /// </summary>
        public virtual bool IsForced {
            get { return m_IsForced; }
            set { m_IsForced = value; }
        }

        /// <summary>
        /// Flag for whether this VoiceoverResource should be added to queue or not.
        /// </summary>
        public virtual bool IsQueueable {
            get { return m_IsQueueable; }
            set { m_IsQueueable = value; }
        }

        /// <summary>
        /// Delay duration of this VoiceoverResource.
        /// </summary>
        public virtual float DelayDuration {
            get { return m_DelayDuration; }
            set { m_DelayDuration = value; }
        }

        /// <summary>
        /// Disable duration of this VoiceoverResource.
        /// </summary>
        public virtual float DisableDuration {
            get { return m_DisableDuration; }
            set { m_DisableDuration = value; }
        }

        public virtual float PlaybackDuration {
            get { return this.GetPlaybackDuration(); }
        }

        public virtual float PostPlaybackDelayDuration {
            get { return m_PostPlaybackDelayDuration; }
            set { m_PostPlaybackDelayDuration = value; }
        }
        
        public string Name {
            get {
                if (m_Name == null) {
                    m_Name = this.name;
                }
                return m_Name;
            }
            set { m_Name = value; }
        }
        
        //
        // Methods
        //
        
		public override bool Equals(object obj) {
			// Equality is by settings, not identity: two assets with the same name, delays,
			// queueing and priority are equal. IsForced and PostPlaybackDelayDuration take no
			// part, and floats are compared exactly.
			VoiceoverResource other = obj as VoiceoverResource;
			
			if (other == null) {
				return false;
			}
			
			bool result = true;
			result &= (this.Name == other.Name);
			result &= (this.DelayDuration == other.DelayDuration);
			result &= (this.DisableDuration == other.DisableDuration);
			result &= (this.IsQueueable == other.IsQueueable);
			result &= (this.Priority == other.Priority);
			
			return result;
		}

        public override int GetHashCode() {
		    int result = ARBITRARY_PRIME_1;
            
			// Null and empty names both leave the seed untouched, so they hash alike. The
			// arithmetic is unchecked and wraps on overflow.
			if (!string.IsNullOrEmpty(Name)) {
		        result = result * ARBITRARY_PRIME_2 + Name.GetHashCode();
			}
		    result = result * ARBITRARY_PRIME_2 + m_DelayDuration.GetHashCode();
		    result = result * ARBITRARY_PRIME_2 + m_DisableDuration.GetHashCode();
		    result = result * ARBITRARY_PRIME_2 + m_IsQueueable.GetHashCode();
		    result = result * ARBITRARY_PRIME_2 + m_Priority.GetHashCode();
        
		    return result;
		}

        public static bool operator ==(VoiceoverResource a, VoiceoverResource b) {
		    // If both are null, or both are same instance, return true
		    if (ReferenceEquals(null, a)) {
			    return ReferenceEquals(null, b);
		    }
        
		    // Return true if the fields match
		    return a.Equals(b);
		}

        public static bool operator !=(VoiceoverResource a, VoiceoverResource b) {
		    // If both are null, or both are same instance, return false
		    if (ReferenceEquals(null, a)) {
			    return !ReferenceEquals(null, b);
		    }
        
		    // Reached only with a non-null left side, so a null right side always differs.
		    if (ReferenceEquals(null, b)) {
			    return !ReferenceEquals(null, a);
		    }
        
		    // Return true if the fields differ
		    return !a.Equals(b);
		}
		
		/// <summary>
		/// Unity calls Reset when the asset is reset in the inspector. Subclasses also clear their
		/// runtime state through it.
		/// </summary>
		public virtual void Reset() {
			m_Name = this.name;
		}
		
		protected virtual void OnValidate() {
			m_Name = this.name;
		}

		protected abstract AudioClip GetAudioClip();
		
		/// <summary>
		/// Zero when no clip resolves.
		/// </summary>
		protected virtual float GetPlaybackDuration() {
			AudioClip audioClip = this.GetAudioClip();
			return (audioClip != null) ? audioClip.length : 0.0f;
		}
		
        public abstract void OnEnded();
        public abstract void OnStarted();
    }
}
