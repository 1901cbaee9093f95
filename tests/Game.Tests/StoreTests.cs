/*
 * Exercises the in-app store code: CurrencyInfo price formatting by region code or currency
 * symbol, a JSON round trip of SerializableNumberFormatInfo, and the Amazon product, receipt and
 * plugin wrappers. Plugin calls are checked by registering Java methods on AndroidDevice that log
 * their arguments into a list, which is then compared in order. Each test starts from the clean
 * Android state that EngineTest sets up.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using TelraTia.InAppPurchasing.Currency;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StoreTests : EngineTest
    {
        [Fact]
        public void CurrencyInfoFormatsPricesForRegionsAndSymbols()
        {
            // A two-letter region code picks the region's own currency: "US" gives a dollar price
            // ending in the amount.
            string dollars = new CurrencyInfo(0.99, "US").DisplayPrice;
            Assert.StartsWith("$", dollars);
            Assert.EndsWith("0.99", dollars);
            Assert.Equal("USD", new CurrencyInfo(0.99, "US").ISOCurrencySymbol);

            // A comma-decimal euro region, the penny floored, spaces made unbreakable.
            CurrencyInfo euros = new CurrencyInfo(1.999, "DE");
            // 1.999 shows as 1,99 and not 2,00, so the amount is cut at the cent rather than
            // rounded.
            Assert.Equal("1,99\u00A0€", euros.DisplayPrice);
            Assert.Equal("EUR", euros.ISOCurrencySymbol);
            // Yen shows with no decimal part and no space between the symbol and the amount.
            Assert.Equal("¥120", new CurrencyInfo(120, "JP").DisplayPrice);

            // A currency symbol finds a region using it (RegionInfo built from the culture name).
            CurrencyInfo bySymbol = new CurrencyInfo(1, "€");
            // The region found for the symbol is not asserted, only that one was found.
            Assert.NotEqual(string.Empty, bySymbol.TwoLetterISORegionName);
            Assert.Equal("€", bySymbol.CurrencySymbol);
            Assert.Equal("EUR", bySymbol.ISOCurrencySymbol);

            // Only a symbol that ends with U+200F is reversed, on every read.
            CurrencyInfo francs = new CurrencyInfo(18.25, "CH");
            // Spaced turns both kinds of non-breaking space into plain spaces, so the check holds
            // whichever one the format uses.
            Assert.Equal("CHF 18,25", Spaced(francs.DisplayPrice));
            // Reading twice would catch a reversal that changes stored state and so flips the
            // symbol back on the second read.
            Assert.Equal("CHF 18,25", Spaced(francs.DisplayPrice));
            // Swedish kronor put the symbol after the amount.
            Assert.Equal("249,90 kr", Spaced(new CurrencyInfo(249.9, "SE").DisplayPrice));

            // A symbol's culture takes the prepared format.
            Assert.Equal("R10,00", new CurrencyInfo(10, "R").DisplayPrice);
            // Only the symbol is checked here, not its placement or separators.
            Assert.Contains("£", new CurrencyInfo(10, "£").DisplayPrice);

            // The penny floor keeps the cents the amount has.
            Assert.EndsWith("4.35", new CurrencyInfo(4.35, "US").DisplayPrice);
            Assert.EndsWith("9.95", new CurrencyInfo(9.95, "US").DisplayPrice);
            Assert.EndsWith("0.29", new CurrencyInfo(0.29, "US").DisplayPrice);

            // A code matching no region leaves the region name empty and the ISO symbol null
            // rather than throwing.
            CurrencyInfo unknown = new CurrencyInfo(1, "XX");
            Assert.Equal(string.Empty, unknown.TwoLetterISORegionName);
            Assert.Null(unknown.ISOCurrencySymbol);
        }

        [Fact]
        public void SerializableNumberFormatInfoRoundTripsThroughJson()
        {
            // The NumberFormatInfo converts implicitly to the serializable form, and the read copy
            // converts back at format.
            SerializableNumberFormatInfo info = new CultureInfo("fr-FR").NumberFormat;
            info.ISOCurrencySymbol = "EUR";
            // ToString writes the info out and Parse reads it back in, so the ISO symbol and the
            // separators must survive that trip.
            SerializableNumberFormatInfo read = SerializableNumberFormatInfo.Parse(info.ToString());
            NumberFormatInfo format = read;
            Assert.Equal("EUR", read.ISOCurrencySymbol);
            Assert.Equal(",", format.CurrencyDecimalSeparator);
            // Formatting 1.5 with the restored info gives the French layout, with a comma and a
            // trailing euro sign.
            Assert.Equal("1,50 €", Spaced(1.5.ToString("C", format)));
        }

        [Fact]
        public void AmazonProductsReceiptsAndPluginCalls()
        {
            var products = AmazonProduct.fromArrayList(new ArrayList {
                Product("{\"value\":\"0.99\",\"currency\":\"EUR\"}"), Product("$1.99") });
            // Both prices are kept as given, even the JSON one; the currency comes from the JSON's
            // "currency" field or, for "$1.99", from the dollar sign.
            Assert.Equal(new[] { "0.99", "$1.99" }, new[] { products[0].price, products[1].price });
            Assert.Equal(new[] { "EUR", "USD" }, new[] { products[0].currency, products[1].currency });

            var receipts = AmazonReceipt.fromArrayList(new ArrayList {
                new Hashtable { { "type", "CONSUMABLE" }, { "receiptId", "r1" }, { "productId", "p1" }, { "purchaseDate", "1500" } } });
            Assert.Equal("1500", receipts[0].purchaseDate);
            // A receipt with no cancelDate key reads back as null.
            Assert.Null(receipts[0].cancelDate);

            const string plugin = "com.InAppStore.Amazon.AmazonIAPPlugin";
            var calls = new List<string>();
            // The plugin is reached through this "instance" result, so purchase and getProductData
            // are logged on the wrapped object.
            AndroidDevice.Register(plugin, "instance", args => AndroidJavaObject.Wrap(plugin, "plugin"));
            AndroidDevice.Register(plugin, "purchase", args => { calls.Add("purchase " + args[0]); return null; });
            AndroidDevice.Register(plugin, "getProductData", args => { calls.Add("products " + string.Join(",", (string[])args[0])); return null; });
            AndroidDevice.Register("com.amazon.device.iap.PurchasingService", "getPurchaseUpdates", args => { calls.Add("updates " + args[0]); return null; });
            AmazonIAP.purchase("sku");
            AmazonIAP.getProductData(new[] { "a", "b" });
            AmazonIAP.getPurchaseUpdates();
            // Once the platform is no longer Android the purchase below reaches no Java method,
            // which is why the expected list has no "ignored" entry.
            Application.platform = RuntimePlatform.IPhonePlayer;
            AmazonIAP.purchase("ignored");
            // "updates True" shows getPurchaseUpdates passes true as its first argument.
            Assert.Equal(new[] { "purchase sku", "products a,b", "updates True" }, calls);
        }

        /// <summary>
        /// Maps both U+00A0 and U+202F to a plain space so expected prices can be written with
        /// ordinary spaces.
        /// </summary>
        private static string Spaced(string price)
        {
            return price.Replace('\u00A0', ' ').Replace('\u202F', ' ');
        }

        /// <summary>
        /// Builds the Hashtable shape fromArrayList reads for a product, with only the price
        /// varying.
        /// </summary>
        private static Hashtable Product(string price)
        {
            return new Hashtable { { "description", "d" }, { "type", "ENTITLED" }, { "productId", "p" },
                { "smallIconUrl", "" }, { "title", "t" }, { "price", price } };
        }
    }
}
