/*
 * Deactivates this game object when the store banner should show or the user has paid, checking on
 * Awake and every frame.
 */
using UnityEngine;

namespace TelraTia.AdvertisementHelperModule {
	public class AdRemoval : MonoBehaviour {

		void Awake(){
			if (AdvertisementHelper.ShouldShowStoreBanner () || AdStoreInfo.IsPaidUser ()) {
				this.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// Catches either condition becoming true later; once inactive, Unity stops calling Update.
		/// </summary>
		void Update () {
			if (AdvertisementHelper.ShouldShowStoreBanner () || AdStoreInfo.IsPaidUser ()) {
				this.gameObject.SetActive (false);
			}
		}

	}

}
