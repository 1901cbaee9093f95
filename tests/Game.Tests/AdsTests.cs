using System.Collections.Generic;
using System.Linq;
using ChartboostSDK;
using Xunit;

namespace Game.Tests
{
    public class AdsTests : EngineTest
    {
        private static CBConfig.LocationEntry Location(string name, params CBConfig.LocationEntry[] prioritized)
        {
            return new CBConfig.LocationEntry { Name = name, EnablePriorities = prioritized.Length > 0, PrioritizedLocations = prioritized.Length > 0 ? prioritized : null };
        }

        [Fact]
        public void ChartboostConfigReadsGooglePlayAndFlattensPrioritisedLocations()
        {
            CBConfig config = new CBConfig();
            config.GooglePlay.AppId = "app";
            config.GooglePlay.InterstitialsTimeInterval = 90;
            CBConfig.LocationEntry empty = Location("Empty");
            empty.EnablePriorities = true;
            config.GooglePlay.Locations = new[] { Location("A"), Location("B", Location("B1"), Location("B2")), empty, Location("C") };

            Assert.Equal("app", config.GetAppId());
            Assert.Equal(90, config.GetInterstitialsTimeInterval());
            Assert.Equal(new[] { "A", "B1", "B2", "C" }, config.GetAllLocations().Select(l => l.Name));
            Assert.Equal(new[] { "A", "B", "Empty", "C" }, config.GetLocationPairs().Select(p => p.Key));
        }
    }
}
