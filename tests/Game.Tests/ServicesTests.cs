using System.Collections;
using System.Collections.Generic;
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
            string json = "{\"b\": [1, 2.5, \"x\\n\", true, null], \"a\": {\"c\": -3e2}}";
            Assert.True(json.isValidJson());
            Hashtable table = json.hashtableFromJson();
            Assert.Equal(-300.0, ((Hashtable)table["a"])["c"]);
            Assert.Equal("{\"a\":{\"c\":-300},\"b\":[1,2.5,\"x\\n\",true,null]}", table.toJson(true));

            string pretty = SolnoLin.jsonEncode(table, prettyPrint: true, sortKeysAlphabetically: true);
            Assert.Equal("{\n\t\"a\": {\n\t\t\"c\": -300\n\t},", pretty.Substring(0, pretty.IndexOf("\"b\"")).TrimEnd('\n', '\t'));
            Assert.Equal(table.toJson(true), pretty.hashtableFromJson().toJson(true));
            Assert.Equal("{\"k\":\"v\"}", new Dictionary<string, string> { { "k", "v" } }.toJson());

            Assert.False("{\"a\": }".isValidJson());
            Assert.False("[1] x".isValidJson());
            Assert.Empty("{\"a\": ".hashtableFromJson());
            Assert.Null("{}".arrayListFromJson());
            Assert.Equal(2, "[{}, []]".arrayListFromJson().Count);
        }

        [Fact]
        public void LocalizationManagerReadsTheStringsFile()
        {
            Assert.True(LocalizationManager.IsInstanceNull);
            Assert.Equal("seven", LocalizationManager.Instance.GetLocalizedString("AGEGATE_7"));
            Assert.False(LocalizationManager.IsInstanceNull);
            Assert.Equal("EN", LocalizationManager.Instance.BaseLanguageFallback);
            Assert.Equal(string.Empty, LocalizationManager.Instance.GetLocalizedString("NO_SUCH_KEY"));
        }
    }
}
