using System;
using System.Collections.Generic;
using TelraTia.BelnoTra;
using TelraTia.BelnoTra.Styles;
using TelraTia.LandanoSettings.Views.ViewComponents;
using TelraTia.RateThisApp;
using TelraTia.Settings.Views;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : EngineTest
    {
        private const string UTILS = "com.NativeUtilities.Utils.Utils";

        /// <summary>A button of the BelnoTra kind, raising its events when told.</summary>
        private class TestButton : MonoBehaviour, IBUIButton
        {
            public event Action<IBUIButton> Deselected;
            public event Action<IBUIButton> Pressed;
            public event Action<IBUIButton> Released;
            public event Action<IBUIButton> Selected;

            public void Select(bool selected)
            {
                (selected ? Selected : Deselected)?.Invoke(this);
            }
        }

        private static BUIStyleResource Style(Color primary, Color neutral)
        {
            BUIStyleResource style = ScriptableObject.CreateInstance<BUIStyleResource>();
            Set(style, "m_PrimaryColor", primary);
            Set(style, "m_NeutralColor", neutral);
            return style;
        }

        public override void Dispose()
        {
            Store.Clear();
            base.Dispose();
        }

        [Fact]
        public void VersionTextShowsTheVersionLabelInTheNeutralColour()
        {
            AndroidDevice.Register(UTILS, "GetApplicationVersion", args => "1.2.0");
            AndroidDevice.Register(UTILS, "GetApplicationVersionCode", args => "45");
            var go = new GameObject("Version");
            go.SetActive(false);
            BUIText text = go.AddComponent<BUIText>();
            text.Value = "placeholder";
            SettingsVersionText version = go.AddComponent<SettingsVersionText>();
            Set(version, "m_Text", text);
            go.SetActive(true);
            Assert.Equal("1.2.0 45", text.text);

            version.Style = Style(Color.red, Color.black);
            Assert.Equal(Color.black, text.color);
        }

        [Fact]
        public void AdsSectionShowsOnFocusOnceAPackWasBought()
        {
            Store.Clear();
            var view = new GameObject("Settings");
            view.SetActive(false);
            view.AddComponent<View>();
            var section = new GameObject("AdsSection", typeof(RectTransform));
            section.transform.SetParent(view.transform);
            section.SetActive(false);
            AdvertisementsSectionViewComponent component = section.AddComponent<AdvertisementsSectionViewComponent>();
            Set(component, "m_SectionContainer", section.transform);

            view.SetActive(true);
            Assert.False(section.activeSelf);

            view.SetActive(false);
            Store.RecordPurchase("remove_ads");
            view.SetActive(true);
            Assert.True(section.activeSelf);
        }

        [Fact]
        public void RateThisAppHidesItsStarsAndStylesThem()
        {
            var root = new GameObject("RateThisApp");
            root.SetActive(false);
            RateThisAppView view = root.AddComponent<RateThisAppView>();
            var stars = new GameObject("Stars");
            stars.transform.SetParent(root.transform);
            RateThisAppPromptStars prompt = stars.AddComponent<RateThisAppPromptStars>();
            var images = new List<BUIImage> { new GameObject("Star1").AddComponent<BUIImage>(), null, new GameObject("Star2").AddComponent<BUIImage>() };
            Set(prompt, "m_Images", images);
            var message = new GameObject("Message");
            message.transform.SetParent(root.transform);
            message.transform.localPosition = new Vector3(1, 1, 0);
            Set(view, "m_StarsContainer", stars);
            Set(view, "m_Message", message);
            Set(view, "NewPosition", new Vector3(0, 40, 0));

            root.SetActive(true);
            Assert.False(stars.activeSelf);
            Assert.Equal(new Vector3(0, 40, 0), message.transform.position);

            prompt.Style = Style(new Color(1f, 1f, 0f, 1f), Color.black);
            Assert.Equal(new Color(1f, 1f, 0f, 1f), images[0].color);
            Assert.Equal(new Color(1f, 1f, 0f, 1f), images[2].color);

            // A prompt shown without its view hides itself too.
            var alone = new GameObject("StarsAlone");
            alone.AddComponent<RateThisAppPromptStars>();
            Assert.False(alone.activeSelf);
        }

        [Fact]
        public void ShakeCirclesTheFirstPositionWhileSelected()
        {
            var go = new GameObject("Button");
            go.transform.localPosition = new Vector3(10, 20, 3);
            TestButton button = go.AddComponent<TestButton>();
            ShakeButtonEffect shake = go.AddComponent<ShakeButtonEffect>();

            button.Select(true);
            Engine.Run(3, 0.1f);
            Assert.Equal(new Vector3(10, 20, 3), go.transform.localPosition);

            shake.enabled = true;
            Engine.Tick(0.1f);
            Assert.Equal(10 + Mathf.Cos(1.5f) * 2, go.transform.localPosition.x, 4);
            Assert.Equal(20 + Mathf.Sin(1.5f) * 2, go.transform.localPosition.y, 4);
            Engine.Tick(0.1f);
            Assert.Equal(10 + Mathf.Cos(3f) * 2, go.transform.localPosition.x, 4);
            Assert.Equal(3f, go.transform.localPosition.z);

            button.Select(false);
            Assert.Equal(new Vector3(10, 20, 3), go.transform.localPosition);
            Engine.Tick(0.1f);
            Assert.Equal(new Vector3(10, 20, 3), go.transform.localPosition);

            button.Select(true);
            Engine.Tick(0.1f);
            Assert.Equal(10 + Mathf.Cos(1.5f) * 2, go.transform.localPosition.x, 4);
        }
    }
}
