/*
 * Tests menu and settings components: the character selection portrait and light-spot buttons, the
 * settings header and version text, the ads section, the rate-this-app view and the shake button
 * effect. Each test builds its objects, fills private fields through the base class's Set, Get and
 * Make helpers, and registers what the component will load: resources, Android calls, store
 * purchases or screen size. It then drives frames through Engine and checks sprites, transforms,
 * colliders and colors. Dispose clears Store after every test, so a purchase recorded in one test
 * does not unlock anything in the next.
 */
using System;
using System.Collections.Generic;
using TelraTia.BelnoTra;
using TelraTia.BelnoTra.Styles;
using TelraTia.LandanoAnimations;
using TelraTia.LandanoSettings.Views.ViewComponents;
using TelraTia.RateThisApp;
using TelraTia.Settings.Configurations;
using TelraTia.Settings.Views;
using ResourceAssetLoader;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : EngineTest
    {
        /// <summary>
        /// The class name under which the Android version lookups are registered for
        /// SettingsVersionText.
        /// </summary>
        private const string UTILS = "com.NativeUtilities.Utils.Utils";

        /// <summary>
        /// The tests expect the header title and rate stars to take the primary color and the
        /// version text to take the neutral color.
        /// </summary>
        private static BUIStyleResource Style(Color primary, Color neutral)
        {
            BUIStyleResource style = ScriptableObject.CreateInstance<BUIStyleResource>();
            Set(style, "m_PrimaryColor", primary);
            Set(style, "m_NeutralColor", neutral);
            return style;
        }

        public override void Dispose()
        {
            // Purchases are cleared before the base cleanup runs.
            Store.Clear();
            base.Dispose();
        }

        private static LandanoSprite Sprite(string name, Transform parent, LandanoSpriteAtlasData atlas)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            LandanoSprite sprite = go.AddComponent<LandanoSprite>();
            sprite.AtlasData = atlas;
            return sprite;
        }

        /// <summary>
        /// Registers a bot prefab whose animator has Start (1 s), Idle (1 s) and Play (0.5 s)
        /// clips. The light-spot test watches Start give way to Idle.
        /// </summary>
        private static void RegisterBot(string assetName)
        {
            Resources.Register(assetName, Engine.Prefab(assetName, go =>
            {
                var clips = new List<LandanoAnimator.ClipData>();
                foreach ((string clip, float length) in new[] { ("Start", 1f), ("Idle", 1f), ("Play", 0.5f) })
                {
                    clips.Add(new LandanoAnimator.ClipData { Name = clip, Length = length });
                }
                Set(go.AddComponent<LandanoAnimator>(), "m_Clips", clips);
            }));
        }

        private static string CurrentClip(CharacterSelectionBot bot)
        {
            object request = Get<object>(Get<LandanoAnimator>(bot, "m_BotAnimator"), "m_Current");
            // Returns null when the animator holds no current request, which is how the test
            // detects that the rollout has finished.
            return request == null ? null : Get<LandanoAnimator.ClipData>(request, "Clip").Name;
        }

        [Fact]
        public void CharacterPortraitShowsSelectionOnlyOnceUnlocked()
        {
            var atlas = new GameObject("Atlas").AddComponent<LandanoSpriteAtlasData>();
            // The assertions treat ids as positions in this list: 0 is Chase_Up and 2 is
            // Chase_Select.
            atlas.Sprites.AddRange(new[] { "Chase_Up", "Chase_Down", "Chase_Select" });
            var go = new GameObject("ChaseButton");
            go.SetActive(false);
            BoxCollider collider = go.AddComponent<BoxCollider>();
            LandanoSprite sprite = Sprite("Portrait", go.transform, atlas);
            // Starting at 2 shows that activation resets the portrait to 0.
            sprite.SpriteId = 2;
            CharacterSelectionButton button = go.AddComponent<CharacterSelectionButton>();
            Set(button, "m_ButtonNamePrefix", "Chase");
            Set(button, "m_CharacterType", GameEnums.eCharacters.CHASE);
            go.SetActive(true);
            Assert.Equal(0, sprite.SpriteId);

            // CHASE is not yet purchased, so asking to select it leaves the portrait at 0 and the
            // button unselected.
            button.SetCharacterPortrait(true);
            Assert.Equal(0, sprite.SpriteId);
            Assert.False(button.IsSelected);

            // Buying another bot leaves this one locked. Only the CHASE purchase unlocks the
            // selection sprite.
            Store.RecordPurchase("BLADES");
            Assert.True(button.IsLocked);
            Store.RecordPurchase("CHASE");
            button.SetCharacterPortrait(true);
            Assert.Equal(2, sprite.SpriteId);
            Assert.True(button.IsSelected);
            button.SetCharacterPortrait(false);
            Assert.Equal(0, sprite.SpriteId);
            Assert.False(button.IsSelected);

            // UpdateButtonStatus turns the collider off and on, and with it whether the portrait
            // can be touched.
            button.UpdateButtonStatus(false);
            Assert.False(collider.enabled);
            button.UpdateButtonStatus(true);
            Assert.True(collider.enabled);
        }

        [Fact]
        public void LightSpotLoadsRollsOutAndRemovesItsBot()
        {
            Resources.Register("Prefabs/Cameras/MainCamera", Engine.Prefab("MainCamera", go => go.AddComponent<Camera>()));
            Resources.Register("Prefabs/Cameras/GUICamera", Engine.Prefab("GUICamera", go => go.AddComponent<Camera>().orthographicSize = 384f));
            Resources.Register("Audio/SFX/TRR_UI_GenericButton", AudioClip.Create("TRR_UI_GenericButton", 0.5f));
            RegisterBot("OptimusPrime");
            RegisterBot("Blades");
            var atlas = new GameObject("Atlas").AddComponent<LandanoSpriteAtlasData>();
            // Ids 0–3 in this order: each icon is followed by its _Off variant.
            atlas.Sprites.AddRange(new[] { "MissionScreen", "MissionScreen_Off", "Rescue", "Rescue_Off" });

            var go = new GameObject("LightSpot");
            go.SetActive(false);
            go.transform.localPosition = new Vector3(300, 0, 0);
            BoxCollider collider = go.AddComponent<BoxCollider>();
            CharacterLightSpotButton spot = go.AddComponent<CharacterLightSpotButton>();
            var botGo = new GameObject("Bot");
            botGo.transform.SetParent(go.transform);
            botGo.AddComponent<Loader>();
            CharacterSelectionBot bot = botGo.AddComponent<CharacterSelectionBot>();
            var container = new GameObject("Container");
            container.transform.SetParent(go.transform);
            var glow = new GameObject("Glow");
            glow.transform.SetParent(go.transform);
            GlowHint hint = Make<GlowHint>("m_GlowObject", glow);
            LandanoSprite missionBase = Sprite("Base", go.transform, atlas);
            LandanoSprite icon = Sprite("Icon", go.transform, atlas);
            LandanoSprite iconOff = Sprite("IconOff", go.transform, atlas);
            Set(spot, "m_Bot", bot);
            Set(spot, "m_LightSpotContainer", container);
            Set(spot, "m_MissionBaseSprite", missionBase);
            Set(spot, "m_MissionIconSprite", icon);
            Set(spot, "m_MissionIconSpriteOff", iconOff);
            Set(spot, "m_Hint", hint);
            go.SetActive(true);

            // Once initialised, an empty spot has no collider and a hidden container. An inactive
            // mission shows the _Off sprites: base 1, and icon 3, the same as iconOff.
            spot.Init();
            spot.SetMissionIcon("Rescue");
            Assert.False(collider.enabled);
            Assert.False(container.activeSelf);
            Assert.Equal(new[] { 1, 3, 3 }, new[] { missionBase.SpriteId, icon.SpriteId, iconOff.SpriteId });
            // Activating the mission switches the base to 0 and the icon to 2 and shows the glow.
            // Deactivating restores ids 1 and 3 and hides the glow.
            spot.ActivateMission();
            Assert.Equal(new[] { 0, 2, 3 }, new[] { missionBase.SpriteId, icon.SpriteId, iconOff.SpriteId });
            Assert.True(glow.activeSelf);
            spot.DeactivateMission();
            Assert.Equal(new[] { 1, 3 }, new[] { missionBase.SpriteId, icon.SpriteId });
            Assert.False(glow.activeSelf);

            // The first frame moves the spot out for the wide screen (1365 units against 1024).
            Engine.Tick(0.1f);
            Assert.Equal(400f, go.transform.localPosition.x, 3);

            // Adding a bot loads the OptimusPrime prefab under the Bot object, plays Start,
            // enables the collider and container, and scales the spot to 1.2 while shifting it 5
            // down and 5 toward the camera.
            spot.AddBot(GameEnums.eCharacters.OPTIMUS_PRIME);
            Assert.Equal("OptimusPrime", botGo.transform.GetChild(0).name);
            Assert.Equal("Start", CurrentClip(bot));
            Assert.True(collider.enabled && container.activeSelf && !spot.IsEmpty);
            Assert.Equal(Vector3.one * 1.2f, go.transform.localScale);
            Assert.Equal(new Vector3(400, -5, -5), go.transform.localPosition);
            // 2.5 s is past the one-second Start clip, so the animator has moved on to Idle.
            Engine.Run(5, 0.5f);
            Assert.Equal("Idle", CurrentClip(bot));

            int rolledOut = 0;
            // Rollout switches off RepositionToResizeCam. The callback has not run at 0.3 s but
            // has run exactly once by 1.2 s, and the animator then holds no current request.
            spot.BotRollout(() => rolledOut++);
            Assert.False(go.GetComponent<RepositionToResizeCam>().enabled);
            Engine.Tick(0.3f);
            Assert.Equal(0, rolledOut);
            Engine.Run(3, 0.3f);
            Assert.Equal(1, rolledOut);
            Assert.Null(CurrentClip(bot));

            // RemoveBot also hides the glow that ActivateMission just showed. The tick lets the
            // deferred Destroy of the bot child complete before childCount is checked.
            spot.ActivateMission();
            spot.RemoveBot();
            Engine.Tick(0.1f);
            Assert.Equal(Vector3.one, go.transform.localScale);
            Assert.Equal(new Vector3(400, 0, 0), go.transform.localPosition);
            Assert.Equal(0, botGo.transform.childCount);
            Assert.True(!collider.enabled && !container.activeSelf && spot.IsEmpty && !glow.activeSelf);
            Assert.Equal(GameEnums.eCharacters.NONE, spot.CharacterType);
            // Removing the bot plays the generic button sound exactly once.
            Assert.Equal("TRR_UI_GenericButton", Assert.Single(Get<List<AudioClip>>(AudioManager.Instance, "m_PlayingClips")).name);

            Vector3 botPosition = botGo.transform.position;
            // Blades is offset 50 units in x instead of getting the 1.2 scale. Removing it puts
            // the Bot object back where it was.
            spot.AddBot(GameEnums.eCharacters.BLADES);
            Assert.Equal(botPosition + new Vector3(50, 0, 0), botGo.transform.position);
            Assert.Equal(Vector3.one, go.transform.localScale);
            spot.RemoveBot();
            Assert.Equal(botPosition, botGo.transform.position);
        }

        /// <summary>
        /// Each call builds a fresh header, so its title setup runs again against the current
        /// screen size and the HardwareManager present at that moment.
        /// </summary>
        private static SettingsHeader Header(BUIText title, FlowButtonEffect home)
        {
            return Make<SettingsHeader>("m_TitleText", title, "m_HomeButtonFlowEffect", home);
        }

        [Fact]
        public void SettingsHeaderAndVersionFollowHardwareStyleAndConfiguration()
        {
            BUIText title = new GameObject("Title").AddComponent<BUIText>();
            FlowButtonEffect home = new GameObject("Home").AddComponent<FlowButtonEffect>();
            home.Action = "Back";
            // A portrait screen alone keeps the default title key. The _PORTRAIT key appears only
            // once a HardwareManager exists, and a landscape screen returns to the default.
            Screen.width = 1080;
            Screen.height = 1920;
            SettingsHeader header = Header(title, home);
            Assert.Equal("SETTINGS_TITLE_LABEL", title.LocalizationKey);
            Assert.Equal("Settings", title.text);
            new GameObject("Hardware").AddComponent<HardwareManager>();
            Header(title, home);
            Assert.Equal("SETTINGS_TITLE_LABEL_PORTRAIT", title.LocalizationKey);
            Screen.width = 1920;
            Screen.height = 1080;
            Header(title, home);
            Assert.Equal("SETTINGS_TITLE_LABEL", title.LocalizationKey);

            // A null configuration leaves the home button's action at "Back". A default
            // SettingsConfiguration switches it to "Home".
            header.Configuration = null;
            Assert.Equal("Back", home.Action);
            header.Configuration = ScriptableObject.CreateInstance<SettingsConfiguration>();
            Assert.Equal("Home", home.Action);

            // The version text joins the version name and version code with one space: "1.2.0 45".
            AndroidDevice.Register(UTILS, "GetApplicationVersion", args => "1.2.0");
            AndroidDevice.Register(UTILS, "GetApplicationVersionCode", args => "45");
            var go = new GameObject("Version");
            go.SetActive(false);
            BUIText text = go.AddComponent<BUIText>();
            SettingsVersionText version = go.AddComponent<SettingsVersionText>();
            Set(version, "m_Text", text);
            go.SetActive(true);
            Assert.Equal("1.2.0 45", text.text);

            BUIStyleResource style = Style(Color.red, Color.black);
            header.Style = style;
            version.Style = style;
            Assert.Equal(Color.red, title.color);
            Assert.Equal(Color.black, text.color);
        }

        [Fact]
        public void AdsSectionShowsOnFocusOnceAPackWasBought()
        {
            // Clearing first means the initial activation sees no purchase.
            Store.Clear();
            var view = new GameObject("Settings");
            view.SetActive(false);
            view.AddComponent<View>();
            var section = new GameObject("AdsSection", typeof(RectTransform));
            section.transform.SetParent(view.transform);
            section.SetActive(false);
            AdvertisementsSectionViewComponent component = section.AddComponent<AdvertisementsSectionViewComponent>();
            Set(component, "m_SectionContainer", section.transform);

            // The section is checked each time the view becomes active. It stays hidden until
            // "remove_ads" is recorded and the view is shown again.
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
            // The null between the two stars is passed over when the style is applied, and both
            // real stars still take the primary color.
            var images = new List<BUIImage> { new GameObject("Star1").AddComponent<BUIImage>(), null, new GameObject("Star2").AddComponent<BUIImage>() };
            Set(prompt, "m_Images", images);
            var message = new GameObject("Message");
            message.transform.SetParent(root.transform);
            message.transform.localPosition = new Vector3(1, 1, 0);
            Set(view, "m_StarsContainer", stars);
            Set(view, "m_Message", message);
            Set(view, "NewPosition", new Vector3(0, 40, 0));

            // Activation hides the stars and moves the message to the view's NewPosition in world
            // space.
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
            UIButton button = go.AddComponent<UIButton>();
            go.AddComponent<ShakeButtonEffect>();

            // Without a press the effect leaves the button where it is.
            Engine.Tick(0.1f);
            Assert.Equal(new Vector3(10, 20, 3), go.transform.localPosition);

            // A press shakes the button from the next frame on.
            button.OnTouchDown(new TouchEvent());
            Engine.Tick(0.1f);
            // Each 0.1 s frame advances the angle by 1.5 radians on a circle of radius 2 around
            // the position held at the press. After two frames the angle is 3 radians, and z stays
            // at 3.
            Assert.Equal(10 + Mathf.Cos(1.5f) * 2, go.transform.localPosition.x, 4);
            Assert.Equal(20 + Mathf.Sin(1.5f) * 2, go.transform.localPosition.y, 4);
            Engine.Tick(0.1f);
            Assert.Equal(10 + Mathf.Cos(3f) * 2, go.transform.localPosition.x, 4);
            Assert.Equal(3f, go.transform.localPosition.z);

            // Cancelling snaps the button back to its first position at once, and later frames
            // leave it there.
            button.OnTouchCancel(new TouchEvent());
            Assert.Equal(new Vector3(10, 20, 3), go.transform.localPosition);
            Engine.Tick(0.1f);
            Assert.Equal(new Vector3(10, 20, 3), go.transform.localPosition);

            // A new press restarts the angle, so one frame again gives 1.5 radians.
            button.OnTouchDown(new TouchEvent());
            Engine.Tick(0.1f);
            Assert.Equal(10 + Mathf.Cos(1.5f) * 2, go.transform.localPosition.x, 4);
        }
    }
}
