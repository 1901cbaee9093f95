using System.Collections.Generic;
using TelraTia.Voiceovers.VoiceoverResources;
using UnityEngine;

namespace TelraTia.Voiceovers.VoiceoverResources {
    /// <summary>
    /// Example Voiceover ScriptableObject, where <see cref="AudioClip"/> is a standard 
    /// <see cref="UnityEngine.AudioClip"/>.
    /// </summary>
    [CreateAssetMenu(fileName = "Voiceover", menuName = "ScriptableObjects/Voiceovers/Voiceover", order = 0)] 
    public class Voiceover : VoiceoverResource {
        //
        // Fields
        //
        
        // Required path to audio file (unless AudioClip declares full path within Resources folder).
		private const string AUDIOCLIP_PATH_FORMAT = "Audio/VO/{0}";
		/// <summary>
		/// Localized clips sit under a language folder, e.g. Audio/VO/EN/Intro for key EN and clip
		/// name Intro.
		/// </summary>
		private const string LOCALIZED_AUDIOCLIP_PATH_FORMAT = "Audio/VO/{0}/{1}";
		
		/// <summary>
		/// Language key the cached localized clip was loaded with, used to decide whether a reload
		/// is needed.
		/// </summary>
		private string m_LocalizationKey;
		
        /// <summary>
        /// Serialized with the asset but hidden. When set, it is returned before any Resources
        /// lookup.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private AudioClip m_AudioClip;
        private AudioClip m_LocalizedAudioClip;

        [Header("Voiceover")]

        [SerializeField] [Tooltip("Is the voiceover localized (e.g., under Resources/Audio/VO/EN/)?")]
        private bool m_IsLocalized = true;
        
        private string m_AudioClipName;
        
        //
        // Properties
        //

        /// <summary>
        /// Is the voiceover localized?
        /// </summary>
        public bool IsLocalized {
            get { return m_IsLocalized; }
        }

        public string AudioClipName {
            get { return m_AudioClipName; }
            // A new name drops the language key, so the localized clip is looked up again.
            set { m_AudioClipName = value; m_LocalizationKey = null; }
        }
        
        //
        // Methods
        //

        public override bool Equals(object obj) {
            Voiceover other = obj as Voiceover;

            if (other == null) {
                return false;
            }

            bool result = base.Equals(obj);
            result &= (this.IsLocalized == other.IsLocalized);

            return result;
        }

        public override int GetHashCode() {
            int result = ARBITRARY_PRIME_1;
        
            result = result * ARBITRARY_PRIME_2 + base.GetHashCode();
            result = result * ARBITRARY_PRIME_2 + new { this.IsLocalized }.GetHashCode();
        
            return result;
        }

        public static bool operator ==(Voiceover a, Voiceover b) {
            // If both are null, or both are same instance, return true
            if (ReferenceEquals(null, a)) {
                return ReferenceEquals(null, b);
            }

            // Return true if the fields match
            return a.Equals(b);
        }

        public static bool operator !=(Voiceover a, Voiceover b) {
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

        /// <summary>
        /// The AudioClip wrapped by this SO will be unloaded on destruction.
        /// </summary>
        private void OnDestroy() {
            if (m_AudioClip != null) {
                Resources.UnloadAsset(m_AudioClip);
            }
        }

        /// <summary>
        /// Sets the AudioClip, for instances where the Voiceover has been dynamically created instead of
        /// via editor.
        /// </summary>
        /// <param name="audioClip"></param>
        public void SetAudioClip(AudioClip audioClip) {
            m_AudioClip = audioClip;
            
            // A null clip leaves the stored name unchanged.
            if (audioClip != null) {
                m_AudioClipName = audioClip.name;
            }
        }

        /// <summary>
        /// Only the unlocalized clip is unloaded here. The localized clip reference is left as is.
        /// </summary>
        public override void OnEnded() {
            if (m_AudioClip != null) {
                Resources.UnloadAsset(m_AudioClip);
            }
        }
        
        public override void OnStarted() {
        }
        
        protected override AudioClip GetAudioClip() {
			// The clip name defaults to the asset name, so an asset named after its clip file
			// needs no extra setup.
			if (string.IsNullOrEmpty(m_AudioClipName)) {
				m_AudioClipName = this.name;
			}
			
			// Once a clip is set or loaded here, it is returned before the localized lookup on
			// every later call, even after a language change.
			if (m_AudioClip != null) {
				return m_AudioClip;
			}
			
			List<string> expandedLocalizationKeys = new List<string>() {
                LocalizationManager.Instance.Language, 
                LocalizationManager.Instance.BaseLanguage, 
                LocalizationManager.Instance.BaseLanguageFallback 
            }; 
			
			// The localized lookup is redone only when the key of the cached clip is no longer the
			// current, base or fallback language. If nothing was found, it runs again on each
			// call.
			if (!expandedLocalizationKeys.Contains(m_LocalizationKey)) {
				m_LocalizedAudioClip = this.GetLocalizedAudioClip(m_AudioClipName);
			}
			
			if (m_LocalizedAudioClip != null) {
				return m_LocalizedAudioClip;
			}
			
			// Last resort: the unlocalized path. The result is cached in m_AudioClip.
			string resourcePath = string.Format(AUDIOCLIP_PATH_FORMAT, m_AudioClipName);
			m_AudioClip = Resources.Load<AudioClip>(resourcePath);
			
			return m_AudioClip;
        }
        
        private AudioClip GetLocalizedAudioClip(string voiceoverName) {
	        if (m_IsLocalized) {
		        List<string> expandedLocalizationKeys = new List<string>() {
                    LocalizationManager.Instance.Language, 
                    LocalizationManager.Instance.BaseLanguage, 
                    LocalizationManager.Instance.BaseLanguageFallback 
                }; 
		        
				// Keys are tried in order: current, base, fallback. The first clip that exists
				// wins, and its key is remembered.
				foreach (string localizationKey in expandedLocalizationKeys) {
					string resourcePath = string.Format(
						LOCALIZED_AUDIOCLIP_PATH_FORMAT, localizationKey, voiceoverName);
					AudioClip audioClip = Resources.Load<AudioClip>(resourcePath);
					
					if (audioClip != null) {
						m_LocalizationKey = localizationKey;
						return audioClip;
					}
				}
			}
			
			return null;
        }
    }
}
