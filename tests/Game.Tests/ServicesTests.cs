/*
 * Tests service helpers: the JSON extension methods and encoder, encrypted PlayerPrefs, the
 * default cloud storage, localization overwrite entries, help question pairs, the credits text and
 * the rate-this-app configuration. Each test starts from literal JSON or default instances and
 * compares the result with an exact expected string or value. Tests that write files do so under
 * TempFolder.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Localization;
using TelraTia.RateThisApp.Configurations;
using TelraTia.Settings.Credits;
using TelraTia.Settings.Help.JSON;
using TelraTia.JsonUtilities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ServicesTests : EngineTest
    {
        [Fact]
        public void JsonHelpersRoundTripAndRejectInvalidText()
        {
            // Numbers come back as doubles, so -3e2 becomes -300.0. toJson(true) writes the keys
            // in sorted order, a before b, and keeps the escaped newline.
            string json = "{\"b\": [1, 2.5, \"x\\n\", true, null], \"a\": {\"c\": -3e2}}";
            Assert.True(json.isValidJson());
            Hashtable table = json.hashtableFromJson();
            Assert.Equal(-300.0, ((Hashtable)table["a"])["c"]);
            Assert.Equal("{\"a\":{\"c\":-300},\"b\":[1,2.5,\"x\\n\",true,null]}", table.toJson(true));

            // The pretty form indents with tabs and newlines. Only the text before the b key is
            // compared, and parsing the pretty text again gives the same compact output.
            string pretty = SolnoLin.jsonEncode(table, prettyPrint: true, sortKeysAlphabetically: true);
            Assert.Equal("{\n\t\"a\": {\n\t\t\"c\": -300\n\t},", pretty.Substring(0, pretty.IndexOf("\"b\"")).TrimEnd('\n', '\t'));
            Assert.Equal(table.toJson(true), pretty.hashtableFromJson().toJson(true));
            Assert.Equal("{\"k\":\"v\"}", new Dictionary<string, string> { { "k", "v" } }.toJson());

            // Broken or trailing text is rejected. A cut-off object parses to an empty table, an
            // object given to arrayListFromJson gives null, and a two-element array gives a list
            // of 2.
            Assert.False("{\"a\": }".isValidJson());
            Assert.False("[1] x".isValidJson());
            Assert.Empty("{\"a\": ".hashtableFromJson());
            Assert.Null("{}".arrayListFromJson());
            Assert.Equal(2, "[{}, []]".arrayListFromJson().Count);
        }

        [Fact]
        public void EncryptedPlayerPrefsHideKeyAndValue()
        {
            // After saving, no file under TempFolder may hold the key or the value as plain text.
            // Removing the key makes GetValue return null.
            EncryptedPlayerPrefs.SetValue("coins", "1234");
            Assert.Equal("1234", EncryptedPlayerPrefs.GetValue("coins"));
            PlayerPrefs.Save();
            foreach (string file in Directory.GetFiles(TempFolder, "*", SearchOption.AllDirectories))
            {
                string text = File.ReadAllText(file);
                Assert.DoesNotContain("coins", text);
                Assert.DoesNotContain("1234", text);
            }
            EncryptedPlayerPrefs.RemoveKey("coins");
            Assert.Null(EncryptedPlayerPrefs.GetValue("coins"));
        }

        [Fact]
        public void DefaultCloudStorageKeepsNothing()
        {
            // The default storage keeps no saves: loads return the given default (7, none), and
            // Sync still reports true.
            var storage = new TelraTia.CloudStorage.CloudStorage();
            storage.Init();
            storage.Save("level", 3);
            Assert.Equal(7, storage.Load("level", 7));
            Assert.Equal("none", storage.Load("name", "none"));
            Assert.True(storage.Sync());
        }

        [Fact]
        public void LocalizationOverwritesReadAndWritten()
        {
            // Overwrites are read only from a JSON object; an array or a missing key gives an
            // empty map. ToFile writes tab-indented JSON with newline line ends.
            var entry = LocalizationConfig.Entry.FromHashtable("{\"LocalizationOverwrites\": {\"TITLE\": \"Hi\"}}".hashtableFromJson());
            Assert.Equal("Hi", entry.LocalizationOverwrites["TITLE"]);
            Assert.Empty(LocalizationConfig.Entry.FromHashtable("{\"LocalizationOverwrites\": [\"TITLE\"]}".hashtableFromJson()).LocalizationOverwrites);
            Assert.Empty(LocalizationConfig.Entry.FromHashtable(new Hashtable()).LocalizationOverwrites);

            string path = Path.Combine(TempFolder, "Localization_New.json");
            LocalizationConfig.Entry.ToFile(path, entry);
            Assert.Equal("{\n\t\"LocalizationOverwrites\": {\n\t\t\"TITLE\": \"Hi\"\n\t}\n}", File.ReadAllText(path));
        }

        [Fact]
        public void QuestionAnswerPairSkipsEmptyPlatforms()
        {
            // Empty platform strings are dropped, keeping Android and iOS in order. A missing
            // Answer gives an empty string.
            var pair = new QuestionAnswerPair("{\"Question\": \"Q?\", \"Answer\": \"A.\", \"Platforms\": [\"Android\", \"\", \"iOS\"]}".hashtableFromJson());
            Assert.Equal(new[] { "Q?", "A." }, new[] { pair.Question, pair.Answer });
            Assert.Equal(new[] { "Android", "iOS" }, pair.Platforms);
            Assert.Equal(string.Empty, new QuestionAnswerPair(new Hashtable()).Answer);
        }

        [Fact]
        public void CreditsContentIsBuiltFromTheBundledJson()
        {
            // Content is already built when the instance is created: headings and names separated
            // by blank lines, ending in two newlines and a space.
            var credits = ScriptableObject.CreateInstance<CreditsConfiguration>();
            Assert.Equal("Development Team\n\nEngineering\nEngineer One\nEngineer Two\n\nArt\nArtist One\n\n ", credits.Content);
        }

        [Fact]
        public void RateThisAppConfigurationLoadsInAwake()
        {
            // With no config registered, the age gate is on, MinLoopsSession is 2 and Url is built
            // from AppIdentifier.
            var config = ScriptableObject.CreateInstance<RateThisAppConfiguration>();
            config.AppIdentifier = "com.example.game";
            Assert.Equal("market://details?id=com.example.game", config.Url);
            Assert.True(config.UseAgeGate);
            Assert.Equal(2, config.MinLoopsSession);

            // Once a config is registered, a new instance reads it: ShowToFree true and
            // MaxPerSession 3 are taken, and ShowToPaid, given as a string, still reads true.
            // MinLoopsSession stays 2 and MinLoopsLifetime is 6, while UseAgeGate is false and Url
            // is null.
            Resources.Register("DynamicConfigs/RateThisApp", new TextAsset(
                "{\"RateThisApp\": {\"Settings\": {\"ShowToFree\": true, \"MaxPerSession\": 3, \"ShowToPaid\": \"no\"}}}"));
            var partial = ScriptableObject.CreateInstance<RateThisAppConfiguration>();
            Assert.Equal(new[] { true, true, true, false }, new[] { partial.ShowToFree, partial.ShowToPaid, partial.ShowToTrial, partial.UseAgeGate });
            Assert.Equal(new[] { 3, 2, 6 }, new[] { partial.MaxPerSession, partial.MinLoopsSession, partial.MinLoopsLifetime });
            Assert.Null(partial.Url);
        }
    }
}
