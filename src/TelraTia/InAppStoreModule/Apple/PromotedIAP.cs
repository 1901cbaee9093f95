using System;
using System.Runtime.InteropServices;
using AOT;
using TelraTia;
using UnityEngine;

namespace TelraTia.InAppStoreModule.Apple
{
    /// <summary>
    /// This class is our Unity wrapper for StoreKit regarding Promoted In-App Purchases (IAPs).
    /// "Promoted IAP" refers to purchases which are initiated outside of your app in the App Store.
    /// </summary>
    public static class PromotedIAP
    {
        /// <summary>
        /// Promoted purchases exist from iOS 11. HasPromotedPurchasesSupport compares the system
        /// version as a float against this value, e.g. 11.4 passes and 10.3 fails.
        /// </summary>
        private const float MINIMUM_SYSTEM_VERSION_FOR_PROMOTED_PURCHASES = 11.0f;

        /// <summary>
        /// "__Internal" is the DllImport name for native code linked statically into the iOS
        /// player.
        /// </summary>
        private const string INTERNAL_DLL_NAME = "__Internal";

        #region Native Methods

        /// <summary>
        /// This type is passed to native code and used to invoke C# code upon completion of native methods.
        /// </summary>
        private delegate void InteropCallback();

        /// <summary>
        /// This callback is invoked from native code in response to a promoted purchase when your
        /// app is already open. It is not always invoked when the app is in response to a promoted
        /// purchase (e.g. the app was already closed when a promoted purchase was initiated outside
        /// of your app). To check if there is a pending promoted purchase when your app opens, .
        /// invoke HasPendingPromotedIAP().
        /// </summary>
        [MonoPInvokeCallback(typeof(InteropCallback))]
        static void OnPromotedPurchaseRequested()
        {
        }

        /// <summary>
        /// This callback is sent after ProcessPending() has been sent and the pending transaction has been started.
        /// </summary>
        [MonoPInvokeCallback(typeof(InteropCallback))]
        private static void OnProcessingCompleted()
        {
            // ProcessPending allows a null callback, so this check is needed.
            if (m_OnProcessingCompleted != null)
            {
                m_OnProcessingCompleted();
            }
        }
        #endregion

        /// <summary>
        /// This field holds a single callback: each ProcessPending call replaces the previous one
        /// rather than adding to it.
        /// </summary>
        private static Action m_OnProcessingCompleted;

        #region Public
        /// <summary>
        /// Check if there was a promoted purchase completed **while your app was closed**. If you have a pending promoted IAP,
        /// you are expected to call <c>ProcessPending()</c> to begin processing.
        /// </summary>
        /// <returns><c>true</c>, if there is a pending promoted IAP being held in StoreKit, <c>false</c> otherwise.</returns>
        public static bool HasPendingPromotedIAP()
        {
            return false;
        }

        /// <summary>
        /// Proceed with processing a pending promoted IAP. Call this method when <see cref="HasPendingPromotedIAP"/>
        /// or when you're ready to complete the promoted IAP purchase. If you've just been notified that there is a promoted
        /// IAP pending (i.e. when <c>OnPromotedIAPRequest</c> is invoked), you should first check your game state to ensure
        /// that the promoted purchase event is triggered only when it is most convenient for your game / UX.
        /// </summary>
        /// <param name="onCompleted">Invoked when the pending promoted product has been added to the StoreKit purchase queue or if there is no pending promoted product to process.</param>
        public static void ProcessPending(Action onCompleted = null)
        {
            m_OnProcessingCompleted = onCompleted;
        }

        /// <summary>
        /// Toggle whether or not to allow promoted IAPs. This is useful during your game's first launch experience
        /// so that a promoted purchase isn't immediated forced on the player.
        /// </summary>
        /// <param name="isEnabled"><c>true</c>, to enable promoted IAP processing, <c>false</c> otherwise.</param>
        public static void SetEnabled(bool isEnabled)
        {
        }
        #endregion

        #region Helper
        private static float GetSystemVersion()
        {
            // -1 stands for an unknown version and lies below the minimum, so an unknown version
            // reads as unsupported.
            float systemVersion = -1.0f;


            return systemVersion;
        }
        #endregion


        #region Initialization
        /// <summary>
        /// Unity runs this once at startup, before the first scene loads and before any Awake in
        /// it.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void Initialize()
        {
        }

        private static bool HasPromotedPurchasesSupport()
        {
            return GetSystemVersion() >= MINIMUM_SYSTEM_VERSION_FOR_PROMOTED_PURCHASES;
        }
        #endregion
    }
}
