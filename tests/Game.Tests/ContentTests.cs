/*
 * Tests three content systems against the engine: sprite atlas data, its builder and an animated
 * sprite component; the character sheet, customizer and HumanBuilder that switch puppet parts on
 * and off; and voiceover assets with their random and sequential collections. The character tests
 * register a generated puppet prefab that HumanBuilder loads. CheckOutfit then walks every anchor
 * and compares its active children with one outfit set from BuilderConstants. The voiceover tests
 * register AudioClips at Resources paths and change CurrentUICulture, restoring it in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SpriteAtlasTests : EngineTest
    {
        /// <summary>
        /// Builds one resolution of the given scale whose two sprites carry that scale in their
        /// names, so a lookup shows which resolution answered.
        /// </summary>
        private static AtlasDataResolution Resolution(float scale)
        {
            // Filled the way a loaded asset is: serialized lists, then OnAfterDeserialize.
            var source = new DictionaryStringSpriteData();
            source.Add("Body", new SpriteData { name = "Body@" + scale });
            source.Add("Head", new SpriteData { name = "Head@" + scale });
            var resolution = new AtlasDataResolution(scale);
            JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(source), resolution.SpriteDataList);
            return resolution;
        }

        [Fact]
        public void AtlasDataPicksTheResolutionByScreenScaleAndFindsSpritesByIndex()
        {
            var atlas = new GameObject("Atlas").AddComponent<LandanoSpriteAtlasData>();
            atlas.Sprites.AddRange(new[] { "Body", "Head" });
            // Sorted as AssetResolution sorts: largest scale first.
            atlas.Resolutions.AddRange(new[] { Resolution(4f), Resolution(2f), Resolution(1f) });

            Screen.width = 2048;
            Screen.height = 1536;
            // A 2048 by 1536 screen gives a ScreenScale of 2, which selects the scale-2 entry at
            // index 1 of the 4, 2, 1 list.
            Assert.Equal(2f, LandanoSprite.ScreenScale);
            Assert.Equal(1, atlas.GetCurrentResolutionIndex());
            Assert.Equal("Head@2", atlas.GetCurrentResolutionSpriteDataByIndex(1).name);

            // At 600 pixels high the scale-1 entry becomes current, and GetSpriteDataByIndex reads
            // from it.
            Screen.height = 600;
            Assert.Equal(2, atlas.GetCurrentResolutionIndex());
            Assert.Equal("Body@1", atlas.GetSpriteDataByIndex(0).name);
            // The first choice stays cached.
            Assert.Equal("Body@2", atlas.GetCurrentResolutionSpriteDataByIndex(0).name);
            // The atlas lists two sprites, so index 2 is out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => atlas.GetSpriteDataByIndex(2));
        }

        [Fact]
        public void SpriteDictionaryRejectsMismatchedLists()
        {
            var dictionary = new DictionaryStringSpriteData();
            Set(dictionary, "m_Keys", new List<string> { "Body", "Head" });
            Set(dictionary, "m_Values", new List<SpriteData> { new SpriteData() });
            // Two keys against one value must fail when the lists are turned back into the
            // dictionary.
            Assert.Throws<Exception>(() => dictionary.OnAfterDeserialize());
        }

        [Fact]
        public void BuilderMigratesOldFieldsOnceAndResolutionsCompareByScale()
        {
            var builder = new GameObject("Builder").AddComponent<LandanoSpriteAtlasBuilder>();
            Set(builder, "m_ScaleFactor", 0.5f);
            Set(builder, "m_UseDicing", true);
            // The first OnBeforeSerialize copies the old m_ScaleFactor and m_UseDicing into
            // Settings. The second sees 2 in m_ScaleFactor, but Settings keeps 0.5, so the copy
            // happens once. The packing algorithm defaults to BOTTOM_LEFT_RULE.
            builder.OnBeforeSerialize();
            Set(builder, "m_ScaleFactor", 2f);
            builder.OnBeforeSerialize();
            Assert.Equal(0.5f, builder.Settings.ScaleFactor);
            Assert.True(builder.Settings.UseDicing);
            Assert.Equal(LandanoSpriteAtlasBuilder.ePackingAlgorithm.BOTTOM_LEFT_RULE, builder.Settings.PackAlgorithms);

            var fresh = new GameObject("Fresh").AddComponent<LandanoSpriteAtlasBuilder>();
            Set(fresh, "m_ScaleFactor", 3f);
            // Calling Initialize before the first serialize keeps the default scale of 1, ignores
            // the old field value of 3, and creates exactly one resolution.
            fresh.Initialize();
            fresh.OnBeforeSerialize();
            Assert.Equal(1f, fresh.Settings.ScaleFactor);
            AtlasBuilderResolution resolution = Assert.Single(fresh.Resolutions);

            // A scale of 0 becomes 1, and a dicing size of 1 becomes
            // AssetResolution.DEFAULT_DICING_SIZE.
            resolution.Scale = 0f;
            resolution.DicingSize = 1;
            Assert.Equal(1f, resolution.Scale);
            Assert.Equal(AssetResolution.DEFAULT_DICING_SIZE, resolution.DicingSize);
            var twice = new AtlasBuilderResolution { Scale = 2f };
            var list = new List<AtlasBuilderResolution> { resolution, new AtlasBuilderResolution { Scale = 4f }, twice };
            // Sorting orders resolutions by scale, largest first.
            list.Sort();
            Assert.Equal(new[] { 4f, 2f, 1f }, list.ConvertAll(r => r.Scale));
            // The == operator compares by scale, but Equals does not treat two separate objects
            // with the same scale as equal.
            Assert.True(twice == new AtlasBuilderResolution { Scale = 2f });
            Assert.False(twice.Equals(new AtlasBuilderResolution { Scale = 2f }));

            // The name is the file name without its folders or extension.
            Assert.Equal("Body", new LandanoSpriteAtlasBuilderTextureInfo("Art/Sprites/Body.png").Name);
        }

        [Fact]
        public void AnimatedSpriteTruncatesThenRoundsAppliesAlphaOnChangeAndSwitchesItsRenderer()
        {
            var go = new GameObject("Orb");
            MeshRenderer renderer = go.AddComponent<MeshRenderer>();
            BraroDor sprite = go.AddComponent<BraroDor>();
            sprite.IsAnimatingSpriteId = true;
            sprite.IsAnimatingAlpha = true;

            // Setting AnimationSpriteId truncates at once, so 2.7 gives 2. The next tick, with
            // IsAnimatingSpriteId set, rounds it to 3.
            sprite.AnimationSpriteId = 2.7f;
            Assert.Equal(2, sprite.SpriteId);
            // m_Alpha is written straight into the field, so it reaches color only on the next
            // tick.
            Set(sprite, "m_Alpha", 0.5f);
            Engine.Tick(0.1f);
            Assert.Equal(3, sprite.SpriteId);
            Assert.Equal(0.5f, sprite.color.a);

            // Unchanged alpha is not applied again.
            sprite.color = Color.red;
            Engine.Tick(0.1f);
            Assert.Equal(Color.red, sprite.color);
            Set(sprite, "m_Alpha", 0.25f);
            Engine.Tick(0.1f);
            Assert.Equal(0.25f, sprite.color.a);

            // Below 0.5 the renderer turns off and the stored value snaps to 0. A value of 0.5
            // turns it back on at the next tick once IsAnimatingRenderer is set.
            sprite.IsRendererEnabled = 0.49f;
            Assert.False(renderer.enabled);
            Assert.Equal(0f, sprite.IsRendererEnabled);
            sprite.IsAnimatingRenderer = true;
            Set(sprite, "m_IsRendererEnabled", 0.5f);
            Engine.Tick(0.1f);
            Assert.True(renderer.enabled);
        }
    }
}

namespace Game.Tests
{
    using System.IO;
    using System.Linq;
    using CharacterCustomization;
    using TelraTia.LandanoAnimations;
    using Theme = HumanBuilder.eThemeKeys;
    using Anchor = HumanCustomizations.ePuppetAnchor;
    using Translator = System.Collections.Generic.Dictionary<HumanBuilder.eThemeKeys, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>>;

    public class CharacterTests : EngineTest
    {
        /// <summary>
        /// Every part gets a MeshRenderer so tests can check its material and enabled state.
        /// </summary>
        private static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.AddComponent<MeshRenderer>();
            return go;
        }

        /// <summary>
        /// Searches inactive children too and reports the object's own active flag, not whether its
        /// parents are active.
        /// </summary>
        private static bool On(GameObject root, string name)
        {
            return root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject.activeSelf;
        }

        /// <summary>
        /// A small two-theme hierarchy whose part names use the Male_ and Fem_ prefixes the Human
        /// sheet maps its themes to.
        /// </summary>
        private static GameObject Customizable()
        {
            var root = new GameObject("Human");
            GameObject male = Child(root, "Male_Puppet");
            Child(male, "Male_Hair07_Gray");
            Child(male, "Male_Torso01_Gray");
            Child(male, "Male_Head01");
            GameObject female = Child(root, "Fem_Puppet");
            Child(female, "Fem_Hair03OL_Gray");
            Child(female, "Fem_Skirt");
            return root;
        }

        [Fact]
        public void SheetMapsThePartsAndTheCustomizerSwitchesThemPerThemeAndAccessory()
        {
            // The Human sheet is read from Customizer.PREFABS_PATH, and a name with no sheet there
            // throws FileLoadException.
            var data = new Data(Customizer.PREFABS_PATH + "Human");
            Assert.Equal(new[] { "default", "Male", "Female" }, data.GetAllThemes());
            Assert.Equal(new[] { "Hair", "Clothes" }, data.GetAllAccessoriesForTheme("Female"));
            Assert.Equal(new[] { "Torso", "Leg", "Skirt", "Foot" }, data.GetAllObjectKeysForThemeAccessory("Female", "Clothes"));
            Assert.Equal("Fem_", data.ThemeObjectKeys["Female"]);
            Assert.Throws<FileLoadException>(() => new Data(Customizer.PREFABS_PATH + "Missing"));

            GameObject human = Customizable();
            Customizer customizer = human.AddComponent<Customizer>();
            customizer.CharacterSheetName = "Human";
            // After Initialize both puppets and every listed part are off, while Male_Head01 stays
            // on.
            customizer.Initialize();
            var map = human.GetComponent<CustomizableCharacterData>();
            Assert.Equal(new[] { "Male", "Female" }, map.GetAllThemes());
            Assert.Equal(new[] { "Hair", "Clothes", "Body" }, map.GetAllAccessoriesForTheme("Male"));
            Assert.Equal("Fem_Puppet", Assert.Single(map.GetAllGameObjectsForAccessories("Female", "Body")).name);
            Assert.All(new[] { "Male_Puppet", "Male_Hair07_Gray", "Male_Torso01_Gray", "Fem_Puppet", "Fem_Hair03OL_Gray", "Fem_Skirt" },
                name => Assert.False(On(human, name)));
            Assert.True(On(human, "Male_Head01"));

            // SetAccessory turns on one accessory of one theme. EnableAllAccessoriesForTheme turns
            // on every part of that theme and turns the other theme's parts off.
            customizer.SetAccessory("Female", "Hair");
            Assert.True(On(human, "Fem_Hair03OL_Gray"));
            customizer.EnableAllAccessoriesForTheme("Male");
            Assert.All(new[] { "Male_Puppet", "Male_Hair07_Gray", "Male_Torso01_Gray" }, name => Assert.True(On(human, name)));
            Assert.All(new[] { "Fem_Puppet", "Fem_Hair03OL_Gray", "Fem_Skirt" }, name => Assert.False(On(human, name)));
        }

        /// <summary>
        /// HEAD has no translator because the head anchor is filled from the hair lists instead.
        /// The arms, the torso and every anchor not listed here use the torso translator.
        /// </summary>
        private static Translator TranslatorOf(Anchor anchor)
        {
            switch (anchor)
            {
                case Anchor.HEAD: return null;
                case Anchor.HIPS: return BuilderConstants.HIPS_TRANSLATOR;
                case Anchor.LEFT_UPPER_LEG: case Anchor.RIGHT_UPPER_LEG: return BuilderConstants.UPPERLEG_TRANSLATOR;
                case Anchor.LEFT_LOW_LEG: case Anchor.RIGHT_LOW_LEG: return BuilderConstants.LOWLEG_TRANSLATOR;
                case Anchor.LEFT_FOOT: case Anchor.RIGHT_FOOT: return BuilderConstants.FEET_TRANSLATOR;
                default: return BuilderConstants.TORSO_TRANSLATOR;
            }
        }

        private static string Prefix(Theme theme) { return theme == Theme.Male ? "Male" : "Fem"; }

        // The hair art, each hair with an underlay.
        private static readonly string[] Hairs = { "Male_Hair07_Gray", "Male_Hair05OL_Gray", "Fem_Hair03OL_Gray", "Fem_Hair05OL_Gray" };

        // Placeholder puppet: per theme a rig with every anchor, each holding every part its
        // translator names (under a root for the arms) and one part no set names.
        private static GameObject Puppet()
        {
            return Engine.Prefab("MaleFemale", root =>
            {
                root.AddComponent<LandanoAnimator>();
                var anchors = new List<HumanCustomizations.PuppetAnchor>();
                foreach (Theme theme in new[] { Theme.Male, Theme.Female })
                {
                    GameObject rig = Child(root, Prefix(theme) + "_Puppet");
                    foreach (Anchor anchor in Enum.GetValues(typeof(Anchor)))
                    {
                        // Anchor children are named by the enum's integer value, such as Anchor0,
                        // so the names stay unique within a rig.
                        GameObject go = Child(rig, "Anchor" + (int)anchor);
                        anchors.Add(new HumanCustomizations.PuppetAnchor { Theme = theme, Anchor = anchor, Transform = go.transform });
                        Translator translator = TranslatorOf(anchor);
                        // The head anchor gets the theme's hairs, every underlay, a head and a
                        // face hair. Every other anchor gets each part named by any set of its
                        // translator, once, plus Spare, which no set names and which must
                        // therefore stay off.
                        IEnumerable<string> parts = translator == null
                            ? Hairs.Where(h => h.StartsWith(Prefix(theme) + "_")).Concat(BuilderConstants.HAIR_UNDERLAY_TRANSLATOR[theme].Values).Concat(new[] { Prefix(theme) + "_Head01", Prefix(theme) + "_FaceHair01_Gray" })
                            : translator[theme].Values.SelectMany(l => l).Distinct().Concat(new[] { "Spare" });
                        // Arm parts sit one level down under ArmRoot, which CheckOutfit matches
                        // with GetChild(0).
                        GameObject holder = anchor == Anchor.RIGHT_ARM || anchor == Anchor.LEFT_ARM ? Child(go, "ArmRoot") : go;
                        foreach (string part in parts) Child(holder, part);
                    }
                }
                // The anchor list is what GetAnchor uses to return each theme's anchor transform.
                Set(root.AddComponent<HumanCustomizations>(), "m_Anchors", anchors);
            });
        }

        private static HumanBuilder Human()
        {
            // The puppet is registered under the name MaleFemale for the builder's loader. The
            // Customizer shares the builder's object and reads the Human sheet, and there is one
            // hair color ramp and two clothes ramps.
            Resources.Register("MaleFemale", Puppet());
            var go = new GameObject("Human");
            Customizer customizer = go.AddComponent<Customizer>();
            customizer.CharacterSheetName = "Human";
            HumanBuilder builder = go.AddComponent<HumanBuilder>();
            Set(builder, "m_Customizer", customizer);
            Set(builder, "m_Loader", go.AddComponent<ResourceAssetLoader.Loader>());
            Set(builder, "m_HairColorRamps", new List<Texture2D> { new Texture2D(4, 1) });
            Set(builder, "m_ClothesColorRamps", new List<Texture2D> { new Texture2D(4, 1), new Texture2D(4, 1) });
            return builder;
        }

        /// <summary>
        /// Passes only if the builder's theme rig is on, the other rig is off, and each anchor
        /// shows exactly the given set.
        /// </summary>
        private static void CheckOutfit(HumanBuilder builder, Shader shader, string set)
        {
            Theme theme = builder.Theme;
            HumanCustomizations puppet = builder.GetComponentInChildren<HumanCustomizations>();
            Assert.True(On(puppet.gameObject, Prefix(theme) + "_Puppet"));
            Assert.False(On(puppet.gameObject, Prefix(theme == Theme.Male ? Theme.Female : Theme.Male) + "_Puppet"));
            foreach (Anchor anchor in Enum.GetValues(typeof(Anchor)))
            {
                Transform holder = puppet.GetAnchor(theme, anchor);
                if (anchor == Anchor.RIGHT_ARM || anchor == Anchor.LEFT_ARM) holder = holder.GetChild(0);
                List<Transform> on = holder.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
                if (anchor == Anchor.HEAD)
                {
                    // On the head exactly one hair is on, and its active underlay must be the one
                    // HAIR_UNDERLAY_TRANSLATOR maps it to. Comparing with a one-item array
                    // requires that mapping to exist.
                    Transform hair = Assert.Single(on, t => !t.name.Contains("Head") && !t.name.Contains("UL") && !t.name.Contains("FaceHair"));
                    Dictionary<string, string> underlays = BuilderConstants.HAIR_UNDERLAY_TRANSLATOR[theme];
                    underlays.TryGetValue(hair.name, out string underlay);
                    Assert.Equal(new[] { underlay }, on.Where(t => t.name.Contains("UL")).Select(t => t.name));
                    continue;
                }
                // On every other anchor the active names must equal the set's names from that
                // anchor's translator, with duplicates removed. Spare and the parts of other sets
                // must therefore be off.
                Assert.Equal(TranslatorOf(anchor)[theme][set].Distinct().OrderBy(n => n), on.Select(t => t.name).OrderBy(n => n));
                foreach (Transform part in on)
                {
                    // Parts named with _Gray or Skirt must have a material using the ramp shader,
                    // and all other parts must not. The torso anchor's own renderer must use it
                    // too.
                    bool tinted = part.name.Contains("_Gray") || part.name.Contains("Skirt");
                    Assert.Equal(tinted, part.GetComponent<Renderer>().sharedMaterial != null && part.GetComponent<Renderer>().sharedMaterial.shader == shader);
                }
            }
            Assert.Same(shader, puppet.GetAnchor(theme, Anchor.TORSO).GetComponent<Renderer>().sharedMaterial.shader);
        }

        [Fact]
        public void HumanBuilderLoadsThePuppetOnceAndSwitchesOnExactlyOneOutfitSet()
        {
            Shader shader = Shader.Register("TelraTia/Color Ramp");
            HumanBuilder builder = Human();
            // With no set name given, SetupHuman picks one. The test recovers it as the single
            // torso key whose part names exactly match the active torso children.
            builder.SetupHuman();
            Assert.NotNull(builder.Animator);
            Theme theme = builder.Theme;
            HumanCustomizations puppet = builder.GetComponentInChildren<HumanCustomizations>();
            IEnumerable<string> torso = puppet.GetAnchor(theme, Anchor.TORSO).Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name);
            string set = BuilderConstants.TORSO_TRANSLATOR[theme].Keys.Single(key => BuilderConstants.TORSO_TRANSLATOR[theme][key].ToHashSet().SetEquals(torso));
            CheckOutfit(builder, shader, set);

            Set(builder, "m_SceneThemes", new List<Theme> { Theme.Female });
            builder.SetupHuman("Female_Relax");
            // One child after a second SetupHuman shows the puppet is loaded once and reused, not
            // instantiated again.
            Assert.Equal(1, builder.transform.childCount);
            CheckOutfit(builder, shader, "Female_Relax");

            // The male hair 05 overlay, which the seed draws here, shows its underlay too.
            Set(builder, "m_SceneThemes", new List<Theme> { Theme.Male });
            builder.SetupHuman("Male_Urban");
            CheckOutfit(builder, shader, "Male_Urban");
        }

        [Fact]
        public void HumanBuilderWithoutTheRampShaderLogsAndChangesNothing()
        {
            HumanBuilder builder = Human();
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            // Console output is captured and then restored in finally, so a throwing call cannot
            // leave the output redirected.
            try { builder.SetupHuman(); }
            finally { Console.SetOut(console); }
            Assert.Contains("Color Ramp Shader not found", log.ToString());
            // Every transform stays active, so the missing shader stops setup before any part is
            // switched off.
            Assert.All(builder.GetComponentsInChildren<Transform>(true), t => Assert.True(t.gameObject.activeSelf));
        }
    }
}

namespace Game.Tests
{
    using System.Globalization;
    using System.Linq;
    using TelraTia.Voiceovers.VoiceoverResources;

    public class VoiceoverTests : EngineTest
    {
        /// <summary>An asset as a player loads it: the editor's Reset and OnValidate never ran.</summary>
        private static Voiceover Item(string name)
        {
            var item = ScriptableObject.CreateInstance<Voiceover>();
            item.name = name;
            return item;
        }

        /// <summary>
        /// Builds a collection of the given type holding one unvalidated item per name, in order.
        /// </summary>
        private static T Collection<T>(params string[] names) where T : VoiceoverResourceCollection
        {
            var collection = ScriptableObject.CreateInstance<T>();
            collection.Voiceovers.AddRange(names.Select(Item));
            return collection;
        }

        [Fact]
        public void VoiceoverFindsItsClipByLanguageThenUnlocalizedAndKeepsIt()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            // With fr-CA, Intro has both FR and EN clips and gets the FR one. Outro has only an EN
            // clip and gets that.
            CultureInfo.CurrentUICulture = new CultureInfo("fr-CA");
            try
            {
                AudioClip french = AudioClip.Create("Intro", 2.5f);
                Resources.Register("Audio/VO/FR/Intro", french);
                Resources.Register("Audio/VO/EN/Intro", AudioClip.Create("Intro", 3f));
                Voiceover intro = Item("Intro");
                Assert.Same(french, intro.AudioClip);
                Resources.Register("Audio/VO/EN/Outro", AudioClip.Create("Outro", 3f));
                Assert.Equal(3f, Item("Outro").PlaybackDuration);

                // Credits has only a clip outside any language folder, and that clip is found.
                // Registering an EN clip afterwards leaves the duration at 4, so the first clip
                // found is kept. With no clip at all, the duration is 0.
                Resources.Register("Audio/VO/Credits", AudioClip.Create("Credits", 4f));
                Voiceover credits = Item("Credits");
                Assert.Equal(4f, credits.PlaybackDuration);
                Resources.Register("Audio/VO/EN/Credits", AudioClip.Create("Credits", 1f));
                Assert.Equal(4f, credits.PlaybackDuration);
                Assert.Equal(0f, Item("Missing").PlaybackDuration);
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }

            Voiceover made = ScriptableObject.CreateInstance<Voiceover>();
            // SetAudioClip also sets AudioClipName and the playback duration from the clip.
            made.SetAudioClip(AudioClip.Create("Hello", 1.5f));
            Assert.Equal("Hello", made.AudioClipName);
            Assert.Equal(1.5f, made.PlaybackDuration);

            // The == operator compares content: two items with the same name are equal, and a
            // different DelayDuration makes them unequal.
            Assert.True(Item("A") == Item("A"));
            Voiceover later = Item("A");
            later.DelayDuration = 1f;
            Assert.True(Item("A") != later);
        }

        [Fact]
        public void RandomVoiceoverModes()
        {
            // In the default mode each run of three picks covers all three items, and a new run
            // never starts with the item that ended the previous run.
            RandomVoiceover random = Collection<RandomVoiceover>("A", "B", "C");
            VoiceoverResource last = null;
            for (int cycle = 0; cycle < 10; cycle++)
            {
                VoiceoverResource[] picks = { random.Next, random.Next, random.Next };
                Assert.Equal(3, picks.Distinct().Count());
                Assert.NotSame(last, picks[0]);
                last = picks[2];
            }

            // PREVIOUS_EXCLUDED never repeats the previous pick in these 20 draws.
            random.RandomMode = RandomVoiceover.eRandomMode.PREVIOUS_EXCLUDED;
            random.Reset();
            VoiceoverResource previous = random.Next;
            for (int i = 0; i < 20; i++)
            {
                VoiceoverResource next = random.Next;
                Assert.NotSame(previous, next);
                previous = next;
            }

            // PREVIOUS_INCLUDED allows repeats. If each pick is uniform over three items, all 29
            // neighboring pairs differ with a chance of (2/3)^29, about 8 in a million.
            random.RandomMode = RandomVoiceover.eRandomMode.PREVIOUS_INCLUDED;
            random.Reset();
            var picked = Enumerable.Range(0, 30).Select(i => random.Next).ToList();
            Assert.Contains(true, picked.Zip(picked.Skip(1), (a, b) => ReferenceEquals(a, b)));

            // A collection with a single item always returns it, and an empty collection returns
            // null.
            Assert.Equal("A", Collection<RandomVoiceover>("A").Next.Name);
            Assert.Null(Collection<RandomVoiceover>().Next);
        }

        [Fact]
        public void SequenceWalksItsItemsAndWrapsOnlyWhenLooping()
        {
            VoiceoverSequence sequence = Collection<VoiceoverSequence>("A", "B", "C");
            // Next and Previous look one step away without moving Current. Next reads B twice
            // while Current stays A, and nothing comes before the first item.
            Assert.Equal("A", sequence.Current.Name);
            Assert.True(sequence.IsCurrentFirst);
            Assert.Equal("B", sequence.Next.Name);
            Assert.Equal("B", sequence.Next.Name);
            Assert.Null(sequence.Previous);

            // Current can be assigned. At the last item Next is null until IsLooping is set, and
            // then it wraps to A.
            sequence.Current = sequence.Last;
            Assert.Equal("C", sequence.Current.Name);
            Assert.True(sequence.IsCurrentLast);
            Assert.Equal("B", sequence.Previous.Name);
            Assert.Null(sequence.Next);
            sequence.IsLooping = true;
            Assert.Equal("A", sequence.Next.Name);

            // With looping on, Previous of the first item wraps to C. Reset returns Current to the
            // first item.
            sequence.Current = sequence.First;
            Assert.Equal("C", sequence.Previous.Name);
            sequence.Reset();
            Assert.Equal("A", sequence.Current.Name);
        }
    }
}
