using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Advertisement;
using ChartboostSDK;
using Swrve.ResourceManager;
using TelraTia.AdvertisementHelperModule;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AdsTests : EngineTest
    {
        /// <summary>
        /// MoPub and Store keep static state, so loaded or shown ad units and purchases from an
        /// earlier test would leak in without this reset.
        /// </summary>
        public AdsTests()
        {
            MoPub.Reset();
            Store.Clear();
        }

        private static CBConfig.LocationEntry Location(string name, params CBConfig.LocationEntry[] prioritized)
        {
            // Priorities are switched on only when sub-locations are given; otherwise the list
            // stays null.
            return new CBConfig.LocationEntry { Name = name, EnablePriorities = prioritized.Length > 0, PrioritizedLocations = prioritized.Length > 0 ? prioritized : null };
        }

        private static CBConfig.LocationEntry Location(string name, int unpaid, int paid)
        {
            // UseAgeGate starts true so a remote "false" can be seen to override it.
            return new CBConfig.LocationEntry { Name = name, UnpaidFrequency = unpaid, PaidFrequency = paid, UseAgeGate = true };
        }

        #region Chartboost metrics

        [Fact]
        public void ChartboostMetricsRecordPerLocationAndKeepOnlyTimeAndAttemptsAcrossSaves()
        {
            // The repeated "Main" collapses to one entry and the later values win, hence 2 entries
            // and an unpaid frequency of 3.
            var metrics = new ChartboostMetrics(new[] { Location("Main", 1, 1), Location("Store", 2, 2), Location("Main", 3, 2) });
            ChartboostMetrics.LocationMetric main = metrics.GetOrCreateLocation("Main");
            Assert.Equal(2, metrics.All.Count());
            Assert.Equal(3, main.UnpaidFrequency);

            var passes = new List<int>();
            // A check passes when the attempt leaves remainder 1 by its frequency: frequency 3
            // passes at 1, 4, 7; frequency 2 at every odd attempt.
            for (int attempt = 0; attempt <= 7; attempt++)
            {
                metrics.HandleDidShowInterstitial("Main", attempt);
                if (main.UnpaidFrequencyCheck) passes.Add(attempt);
                Assert.Equal(attempt % 2 == 1, main.PaidFrequencyCheck);
            }
            Assert.Equal(new[] { 1, 4, 7 }, passes);
            metrics.HandleDidDisplayInterstitial("Main");
            Assert.InRange(main.GetSecondsSinceDisplayed(), 0, 5);
            // Loading before anything is saved marks the first launch.
            metrics.Load();
            Assert.True(metrics.FirstLaunch);
            metrics.Save();

            // Only the attempt count and the display time survive a save; frequencies come from
            // the new location list (9 and 8), not from the save.
            var restored = new ChartboostMetrics(new[] { Location("Main", 9, 8) });
            restored.Load();
            ChartboostMetrics.LocationMetric loaded = restored.GetOrCreateLocation("Main");
            Assert.False(restored.FirstLaunch);
            Assert.Equal(7, loaded.AttemptCount);
            // The display time is saved as whole seconds.
            Assert.Equal(Math.Floor(main.TimeLastDisplayed), loaded.TimeLastDisplayed);
            Assert.Equal(9, loaded.UnpaidFrequency);
            Assert.Equal(8, loaded.PaidFrequency);
        }

        [Fact]
        public void ChartboostMetricsRefreshTakesSwrveValuesOnlyWhenSwrveIsReady()
        {
            var metrics = new ChartboostMetrics(new[] { Location("Main", 3, 2), Location("Store", 4, 4) });
            var attributes = new Dictionary<string, string>
            {
                { "GooglePlay.Locations.Main.PaidFrequency", "5" },
                { "GooglePlay.Locations.Main.UseAgeGate", "false" },
                { "GooglePlay.Locations.Other.PaidFrequency", "6" },
            };

            SwrveComponent.Instance.SDK.ResourceManager.UserResources = new Dictionary<string, SwrveResource> { { "Chartboost", new SwrveResource(attributes) } };
            // Before the SDK is initialised, Refresh ignores the remote values and keeps the
            // configured 2.
            metrics.Refresh();
            Assert.Equal(2, metrics.GetOrCreateLocation("Main").PaidFrequency);

            SwrveComponent.Instance.SDK.Initialised = true;
            metrics.Refresh();
            ChartboostMetrics.LocationMetric main = metrics.GetOrCreateLocation("Main");
            ChartboostMetrics.LocationMetric store = metrics.GetOrCreateLocation("Store");
            // Keys follow "GooglePlay.Locations.<name>.<field>"; fields with no key keep their
            // config values, so unpaid stays 3.
            Assert.Equal(new object[] { 5, 3, false }, new object[] { main.PaidFrequency, main.UnpaidFrequency, main.UseAgeGate });
            Assert.Equal(new object[] { 4, 4, true }, new object[] { store.PaidFrequency, store.UnpaidFrequency, store.UseAgeGate });
            // A remote key for a location missing from the config adds no location.
            Assert.Equal(2, metrics.All.Count());

            SwrveComponent.Instance.SDK.ResourceManager.UserResources = new Dictionary<string, SwrveResource>();
            // With no remote resource, Refresh keeps the last applied values rather than going
            // back to the config.
            metrics.Refresh();
            Assert.Equal(5, main.PaidFrequency);
        }

        #endregion

        #region Chartboost config

        [Fact]
        public void ChartboostConfigReadsGooglePlayAndFlattensPrioritisedLocations()
        {
            CBConfig config = new CBConfig();
            config.GooglePlay.AppId = "app";
            config.GooglePlay.InterstitialsTimeInterval = 90;
            // Priorities are enabled but no sub-locations are given.
            CBConfig.LocationEntry empty = Location("Empty");
            empty.EnablePriorities = true;
            config.GooglePlay.Locations = new[] { Location("A"), Location("B", Location("B1"), Location("B2")), empty, Location("C") };

            Assert.Equal("app", config.GetAppId());
            Assert.Equal(90, config.GetInterstitialsTimeInterval());
            // Prioritised locations are replaced by their sub-locations, and one with none
            // contributes nothing.
            Assert.Equal(new[] { "A", "B1", "B2", "C" }, config.GetAllLocations().Select(l => l.Name));
            // Pairs keep the top-level names, including the empty one.
            Assert.Equal(new[] { "A", "B", "Empty", "C" }, config.GetLocationPairs().Select(p => p.Key));
        }

        #endregion

        #region GUI interstitial

        [Fact]
        public void GuiInterstitialPausesWhileShownAndReportsItsButtons()
        {
            var events = new List<string>();
            Action<string> display = l => events.Add("display " + l), dismiss = l => events.Add("dismiss " + l), close = l => events.Add("close " + l);
            Action click = () => events.Add("click");
            // These events are static, so the finally block must unsubscribe or later tests would
            // still append to this list.
            Chartboost.didDisplayInterstitial += display;
            Chartboost.didDismissInterstitial += dismiss;
            Chartboost.didCloseInterstitial += close;
            Chartboost.didClickInterstitial += click;
            try
            {
                TouchManager touches = SingletonComponent<TouchManager>.Instance;
                CBGUIInterstitial overlay = CBGUIInterstitial.Instance;
                overlay.ShowInterstitial(new CBLocation("Main"));
                // Showing the overlay stops touch handling at once, before any tick.
                Assert.False(touches.IsHandlingTouches || touches.enabled);
                Engine.Tick(0.1f);
                Assert.True(PauseManager.Instance.IsPaused);
                // The pause is applied again on every tick while the overlay is shown, so resuming
                // does not last.
                PauseManager.Instance.Resume();
                Engine.Tick(0.1f);
                Assert.True(PauseManager.Instance.IsPaused);
                Assert.Contains(GUI.Boxes, b => b.text.EndsWith("Main"));

                GUI.QueueClick("X");
                Engine.Tick(0.1f);
                // Unity-style equality: a destroyed overlay compares equal to null.
                Assert.True(overlay == null);
                Assert.False(CBGUIInterstitial.IsShowingInterstitial || PauseManager.Instance.IsPaused);
                Assert.True(touches.IsHandlingTouches && touches.enabled);

                CBGUIInterstitial.Instance.ShowInterstitial(new CBLocation("Store"));
                // "OK" reports only a click; no dismiss or close follows for Store, even with "X"
                // queued after it.
                GUI.QueueClick("OK");
                GUI.QueueClick("X");
                Engine.Tick(0.1f);
                Assert.Equal(new[] { "display Main", "dismiss Main", "close Main", "display Store", "click" }, events);
            }
            finally
            {
                Chartboost.didDisplayInterstitial -= display;
                Chartboost.didDismissInterstitial -= dismiss;
                Chartboost.didCloseInterstitial -= close;
                Chartboost.didClickInterstitial -= click;
            }
        }

        #endregion

        #region MoPub

        private static void RegisterMoPubConfig(bool enabled, string ads)
        {
            // Builds {"MoPub":{"Enabled":...,"Ads":{...}}}; the ads argument is spliced in raw, so
            // it must be valid JSON members.
            Resources.Register("DynamicConfigs/MoPub", new TextAsset("{\"MoPub\":{\"Enabled\":" + (enabled ? "true" : "false") + ",\"Ads\":{" + ads + "}}}"));
        }

        [Fact]
        public void MoPubPreloadsConfiguredAdUnitsOnceAndFindsNoAd()
        {
            // r1 and r2 share the id R1, b1 is a banner and "none" has no id; only R1 and I1 end
            // up preloaded.
            RegisterMoPubConfig(true,
                "\"r1\":{\"Type\":\"Reward\",\"Id\":\"R1\",\"Priority\":2},\"r2\":{\"Type\":\"Reward\",\"Id\":\"R1\",\"Priority\":3}," +
                "\"i1\":{\"Type\":\"Interstitial\",\"Id\":\"I1\",\"Priority\":1},\"b1\":{\"Type\":\"Banner\",\"Id\":\"B1\"}," +
                "\"none\":{\"Type\":\"Reward\"}");
            MoPubWrapper wrapper = MoPubWrapper.Instance;
            wrapper.Initialize();
            // A second Initialize must not load the ad units again.
            wrapper.Initialize();
            Assert.Equal("MoPub", AdWrapper<MoPubWrapper>.MODULE_KEY);
            Assert.True(MoPub.IsRewardedVideoInitialized);
            Assert.Equal(new[] { "R1" }, MoPub.LoadedRewardedAdUnits);
            Assert.Equal(new[] { "I1" }, MoPub.LoadedInterstitialAdUnits);

            var results = new List<bool>();
            // Nothing is filled yet, so every call answers false.
            wrapper.ShowAd(results.Add);
            wrapper.PreLoadRewardVideos(results.Add);
            wrapper.CheckCacheStatus(results.Add);
            Assert.Equal(new[] { false, false, false }, results);
            // Rewarded videos may be requested more than once; only the set of ids is checked.
            Assert.Equal(new[] { "R1" }, MoPub.RequestedRewardedVideos.Distinct());

            MoPub.Fill("R1");
            MoPub.Fill("I1");
            // With R1 (priority 2) and I1 (priority 1) both filled, the lower priority number is
            // shown.
            wrapper.ShowAd(results.Add);
            Assert.Equal(new[] { "I1" }, MoPub.ShownAdUnits);
            Assert.True(results.Last());
        }

        [Fact]
        public void MoPubSkipsADisabledConfigAndRejectsAnUnknownAdType()
        {
            RegisterMoPubConfig(false, "\"r1\":{\"Type\":\"Reward\",\"Id\":\"R1\"}");
            MoPub.Fill("R1");
            var results = new List<bool>();
            // A disabled config preloads nothing, and ShowAd fails even though R1 is filled.
            MoPubWrapper.Instance.Initialize();
            MoPubWrapper.Instance.ShowAd(results.Add);
            Assert.Equal(new[] { false }, results);
            Assert.Empty(MoPub.LoadedRewardedAdUnits);

            // The reset drops the wrapper so the next Initialize reads the new config.
            Engine.Reset();
            RegisterMoPubConfig(true, "\"v1\":{\"Type\":\"Video\",\"Id\":\"V1\"}");
            // An ad type outside Reward, Interstitial and Banner makes Initialize throw.
            Assert.Throws<ArgumentException>(() => MoPubWrapper.Instance.Initialize());
        }

        [Fact]
        public void MoPubTakesTheServersConfigWithoutPreloading()
        {
            RegisterMoPubConfig(false, "");
            MoPub.Fill("R1");
            var results = new List<bool>();
            var server = new HttpListener();
            // Binding to port 0 lets the system pick a free port; the probe is stopped so the HTTP
            // listener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            try
            {
                server.Prefixes.Add(url);
                server.Start();
                server.GetContextAsync().ContinueWith(context =>
                {
                    // The server enables R1 while the local config is disabled.
                    byte[] body = Encoding.UTF8.GetBytes("{\"MoPub\":{\"Enabled\":true,\"Ads\":{\"r1\":{\"Type\":\"Reward\",\"Id\":\"R1\"}}}}");
                    context.Result.Response.OutputStream.Write(body, 0, body.Length);
                    context.Result.Response.Close();
                });
                DataServerClient.ServerUrl = url;
                MoPubWrapper.Instance.Initialize();
                // Polls for up to 500 rounds of 10 ms, about 5 s, ticking the engine until an ad
                // is shown from the fetched config.
                for (int i = 0; i < 500 && results.Count == 0; i++)
                {
                    Engine.Tick(0.01f);
                    Thread.Sleep(10);
                    // Only successful shows are recorded, so the loop ends on the first shown ad.
                    MoPubWrapper.Instance.ShowAd(shown => { if (shown) results.Add(shown); });
                }
            }
            finally
            {
                // Cleared so later tests do not point at the closed server.
                DataServerClient.ServerUrl = null;
                server.Close();
            }
            Assert.Equal(new[] { "R1" }, MoPub.ShownAdUnits);
            // The server config is used for showing only; nothing is initialised or preloaded from
            // it.
            Assert.False(MoPub.IsRewardedVideoInitialized);
            Assert.Empty(MoPub.LoadedRewardedAdUnits);
        }

        #endregion

        #region Ad removal

        [Fact]
        public void AdRemovalHidesOnceTheStoreBannerShowsOrTheUserPays()
        {
            // At each new launch the status follows the saved birth year from the first ask.
            SaveManager.Instance.Save("BIRTHYEAR", DateTime.Now.Year - 30);
            // Clearing the cached flag makes the helper read the saved birth year again.
            SetStatic(typeof(AdvertisementHelper), "m_IsUnderage", null);
            var adult = new GameObject("AdRemoval", typeof(AdRemoval));
            Engine.Tick(0.1f);
            Assert.True(adult.activeSelf);
            // For an adult the banner stays until a purchase, then hides on the next tick.
            Store.RecordPurchase("pack");
            Engine.Tick(0.1f);
            Assert.False(adult.activeSelf);

            Store.Clear();
            SaveManager.Instance.Save("BIRTHYEAR", DateTime.Now.Year - 8);
            SetStatic(typeof(AdvertisementHelper), "m_IsUnderage", null);
            // An underage player never sees it: it is inactive straight after creation, with no
            // tick.
            Assert.False(new GameObject("AdRemoval", typeof(AdRemoval)).activeSelf);
        }

        #endregion
    }
}
