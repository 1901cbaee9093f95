using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SpriteAtlasTests : EngineTest
    {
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
            Assert.Equal(2f, LandanoSprite.ScreenScale);
            Assert.Equal(1, atlas.GetCurrentResolutionIndex());
            Assert.Equal("Head@2", atlas.GetCurrentResolutionSpriteDataByIndex(1).name);

            Screen.height = 600;
            Assert.Equal(2, atlas.GetCurrentResolutionIndex());
            Assert.Equal("Body@1", atlas.GetSpriteDataByIndex(0).name);
            // The first choice stays cached.
            Assert.Equal("Body@2", atlas.GetCurrentResolutionSpriteDataByIndex(0).name);
            Assert.Throws<ArgumentOutOfRangeException>(() => atlas.GetSpriteDataByIndex(2));
        }

        [Fact]
        public void SpriteDictionaryRejectsMismatchedLists()
        {
            var dictionary = new DictionaryStringSpriteData();
            Set(dictionary, "m_Keys", new List<string> { "Body", "Head" });
            Set(dictionary, "m_Values", new List<SpriteData> { new SpriteData() });
            Assert.Throws<Exception>(() => dictionary.OnAfterDeserialize());
        }

        [Fact]
        public void BuilderMigratesOldFieldsOnceAndResolutionsCompareByScale()
        {
            var builder = new GameObject("Builder").AddComponent<LandanoSpriteAtlasBuilder>();
            Set(builder, "m_ScaleFactor", 0.5f);
            Set(builder, "m_UseDicing", true);
            builder.OnBeforeSerialize();
            Set(builder, "m_ScaleFactor", 2f);
            builder.OnBeforeSerialize();
            Assert.Equal(0.5f, builder.Settings.ScaleFactor);
            Assert.True(builder.Settings.UseDicing);
            Assert.Equal(LandanoSpriteAtlasBuilder.ePackingAlgorithm.BOTTOM_LEFT_RULE, builder.Settings.PackAlgorithms);

            var fresh = new GameObject("Fresh").AddComponent<LandanoSpriteAtlasBuilder>();
            Set(fresh, "m_ScaleFactor", 3f);
            fresh.Initialize();
            fresh.OnBeforeSerialize();
            Assert.Equal(1f, fresh.Settings.ScaleFactor);
            AtlasBuilderResolution resolution = Assert.Single(fresh.Resolutions);

            resolution.Scale = 0f;
            resolution.DicingSize = 1;
            Assert.Equal(1f, resolution.Scale);
            Assert.Equal(AssetResolution.DEFAULT_DICING_SIZE, resolution.DicingSize);
            var twice = new AtlasBuilderResolution { Scale = 2f };
            var list = new List<AtlasBuilderResolution> { resolution, new AtlasBuilderResolution { Scale = 4f }, twice };
            list.Sort();
            Assert.Equal(new[] { 4f, 2f, 1f }, list.ConvertAll(r => r.Scale));
            Assert.True(twice == new AtlasBuilderResolution { Scale = 2f });
            Assert.False(twice.Equals(new AtlasBuilderResolution { Scale = 2f }));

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

            sprite.AnimationSpriteId = 2.7f;
            Assert.Equal(2, sprite.SpriteId);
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
