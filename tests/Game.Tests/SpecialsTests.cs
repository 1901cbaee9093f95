using System.Collections.Generic;
using TelraTia.LandanoAnimations;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Helpers of the set-piece tests: objects filled as the inspector would, then woken.</summary>
    public abstract class PieceTest : EngineTest
    {
        protected PieceTest()
        {
            DG.Tweening.DOTween.KillAll();
            Resources.Register("Prefabs/Cameras/MainCamera", Engine.Prefab("MainCamera", go => go.AddComponent<Camera>()));
            Resources.Register("Prefabs/Cameras/GUICamera", Engine.Prefab("GUICamera", go => go.AddComponent<Camera>()));
        }

        protected static T Make<T>(System.Action<T> configure) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T component = go.AddComponent<T>();
            configure(component);
            go.SetActive(true);
            return component;
        }

        protected static T Child<T>(Component parent, string name) where T : Component
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child.GetComponent<T>() ?? child.AddComponent<T>();
        }

        protected static ParticleSystem Particles()
        {
            return new GameObject("Particles").AddComponent<ParticleSystem>();
        }

        protected static CharacterState State(string id, params CharacterState[] subStates)
        {
            var state = new GameObject(id).AddComponent<CharacterState>();
            Set(state, "m_StateId", id);
            Set(state, "m_SubStates", new List<CharacterState>(subStates));
            return state;
        }
    }

    public class SpecialsTests : PieceTest
    {
        [Fact]
        public void TheCharactersSpecialModeRunsItsSpecialAndFlame()
        {
            var light = Particles();
            var chase = Make<ChaseLightJumpSpecial>(s => Set(s, "m_ParticleSystem", light));
            var rig = new GameObject("Rig").AddComponent<LandanoAnimator>();
            Transform fxAnchor = Child<Transform>(rig, "FX_Anchor");
            var container = new GameObject("FlameContainer").transform;
            var flame = Make<LandanoAnimatedSprite>(f => Set(f, "m_Clips", new List<LandanoAnimatedSprite.Clip> { new LandanoAnimatedSprite.Clip { m_Name = "Idle", m_Duration = 1f } }));
            flame.transform.SetParent(container);
            var specialMode = Make<QuickShadowSpecialModeState>(q =>
            {
                Set(q, "m_StateId", "SPECIAL_MODE");
                Set(q, "m_SubStates", new List<CharacterState> { State("RUNNING"), State("JUMPING") });
                Set(q, "m_SpecialFlameFXContainer", container);
                Set(q, "m_SpecialFlameFX", flame);
            });
            var character = Make<Character>(c =>
            {
                Child<Transform>(c, "SpecialPowerAnchor_child");
                c.gameObject.AddComponent<CharacterAnchors>();
                Set(c, "m_CharacterId", GameEnums.eCharacters.CHASE);
                Set(c, "m_States", new List<CharacterState> { State("BOT_MODE"), specialMode });
                Set(c, "m_AnimationController", Make<AnimationDataController>(a => Set(a, "m_Animator", rig)));
                Set(c, "m_Special", chase);
            });
            character.CharacterAnchors.UpdateCharacterAnchor();
            Engine.Tick(0.1f);
            Assert.False(flame.gameObject.activeSelf);

            // Entering the mode parents the flame under FX_Anchor and scales it in.
            character.ChangeState("SPECIAL_MODE");
            Assert.Same(fxAnchor, container.parent);
            Assert.True(flame.gameObject.activeSelf && Get<bool>(flame, "m_IsPlaying"));
            Engine.Run(6, 0.1f);
            Assert.Equal(Vector3.one, container.localScale);

            // The special move runs the special from the special power anchor until it lands.
            character.OnActionPress();
            Engine.Tick(0.2f);
            Engine.Tick(0f);
            Vector3 anchor = character.CharacterAnchors.SpecialPowerAnchor.position;
            Assert.True(light.isPlaying && anchor.y > 0f);
            Assert.Equal(anchor + new Vector3(-25f, 0f, 20f), light.transform.position);
            Engine.Run(4, 0.2f);
            Assert.Equal((string)eCharacterSubStateId.RUNNING, specialMode.CurrentSubState.StateId);
            Assert.False(light.isPlaying);

            // Leaving the mode scales the flame out, then hides it.
            character.ChangeState("BOT_MODE");
            Engine.Tick(0.3f);
            Assert.True(flame.gameObject.activeSelf);
            Engine.Run(3, 0.1f);
            Assert.Equal(Vector3.zero, container.localScale);
            Assert.False(flame.gameObject.activeSelf || Get<bool>(flame, "m_IsPlaying"));
        }

        [Fact]
        public void SpecialsPlayFollowAndStopAsTheirCommentsSay()
        {
            var anchor = new GameObject("Anchor").transform;
            anchor.position = new Vector3(10f, 20f, 0f);

            var dust = Particles();
            var boulder = Make<BoulderJumpSpecial>(s => { Set(s, "m_FXAnchor", new GameObject("FX").transform); Set(s, "m_DustParticles", new List<ParticleSystem> { dust }); });
            boulder.StartSpecial(anchor);
            Assert.True(dust.isPlaying);
            Assert.Equal(anchor.position, Get<Transform>(boulder, "m_FXAnchor").position);

            var blades = Particles();
            var optimus = Make<OptimusWingBladeJumpSpecial>(s => { Set(s, "m_ParticleSystem", blades); Set(s, "m_PositionOffset", new Vector3(5f, 0f, 0f)); });
            var landing = Make<PrimalLeapLandingSpecial>(s => { Set(s, "m_Collider", new GameObject().AddComponent<BoxCollider2D>()); Set(s, "m_LandingParticles", Particles()); });
            var jet = Particles();
            var jetJump = Make<WaterJetJumpSpecial>(s => { Set(s, "m_JetAnchor", new GameObject().transform); Set(s, "m_JetParticles", new List<ParticleSystem> { jet }); });
            optimus.StartSpecial(anchor);
            jetJump.StartSpecial(anchor);
            landing.StartSpecial(anchor);
            landing.ActivateCollider();
            landing.StopSpecial();
            Engine.Tick(0.4f);
            Assert.False(blades.isPlaying);
            Assert.Equal(new Vector3(15f, 20f, 0f), blades.transform.position);
            Assert.Equal(0.245f, jet.startLifetime, 3);
            Assert.True(landing.Collider.enabled && jet.isPlaying);
            Engine.Tick(0.2f);
            Assert.True(blades.isPlaying);
            Assert.False(landing.Collider.enabled);
            Engine.Tick(0.3f);
            Assert.Equal(0.32f, jet.startLifetime, 3);
            Assert.False(jet.isPlaying);
            optimus.StopSpecial();
            Assert.False(blades.isPlaying);

            // Primal rage: a wave at once, another after the delay, each on the anchor; all reset on stop.
            var waves = new List<AnimationDataController>();
            for (int i = 0; i < 3; i++)
            {
                waves.Add(Make<AnimationDataController>(w =>
                {
                    var wavesRig = w.gameObject.AddComponent<LandanoAnimator>();
                    Set(wavesRig, "m_Clips", new List<LandanoAnimator.ClipData> { new LandanoAnimator.ClipData { Name = "play", Length = 1f } });
                    Set(w, "m_Animator", wavesRig);
                }));
            }
            var rage = Make<PrimalRageSpecial>(s => { Set(s, "m_AnimationControllers", waves); Set(s, "m_AnchorOffset", new Vector3(0f, 1f, 0f)); });
            rage.StartSpecial(anchor);
            Assert.True(waves[0].gameObject.activeSelf && !waves[1].gameObject.activeSelf);
            anchor.position = new Vector3(30f, 20f, 0f);
            Engine.Tick(0.3f);
            Assert.True(waves[1].Animator.IsPlaying() && !waves[2].gameObject.activeSelf);
            Assert.Equal(new Vector3(30f, 21f, 0f), waves[0].transform.position);
            rage.StopSpecial();
            Assert.All(waves, w => Assert.False(w.gameObject.activeSelf || w.Animator.IsPlaying()));
            Assert.Equal(Vector3.zero, waves[0].transform.localPosition);

            // Quick shadow dash: the collider spans twice the anchor-to-target distance while the target tweens.
            var dash = Make<QuickShadowDashSpecial>(s =>
            {
                Set(s, "m_Collider", new GameObject().AddComponent<BoxCollider2D>());
                Set(s, "m_EndAnchor", Child<Transform>(s, "End"));
                Set(s, "m_ColliderExpandTarget", Child<Transform>(s, "Expand"));
                Set(s, "m_SpecialEase", DG.Tweening.Ease.Linear);
                Get<Transform>(s, "m_EndAnchor").localPosition = new Vector3(500f, 0f, 0f);
            });
            var dashCollider = Get<BoxCollider2D>(dash, "m_Collider");
            dash.StartSpecial(anchor);
            Engine.Tick(0.375f);
            Assert.True(dashCollider.enabled);
            Assert.Equal(500f, dashCollider.size.x, 3);
            Engine.Tick(0.4f);
            Assert.False(dashCollider.enabled);
            Assert.Equal(0f, dashCollider.size.x);

            // Water jet: a first shot starts the stream, a second stops it with a splash.
            var stream = Particles();
            var splash = Particles();
            var waterJet = Make<WaterJet>(p => { Set(p, "m_WaterParticule", stream); Set(p, "m_FinalWaterSplash", splash); });
            waterJet.Shoot(anchor);
            Assert.True(stream.isPlaying && !splash.isPlaying);
            waterJet.Shoot(anchor);
            Assert.True(!stream.isPlaying && splash.isPlaying);

            // Water jet special: collider on 0.1 s after activation, off 0.6 s after the stop, a newer call winning.
            var jetParticles = Particles();
            var waterSpecial = Make<WaterJetSpecial>(s => { Set(s, "m_Collider", new GameObject().AddComponent<BoxCollider2D>()); Set(s, "m_JetParticles", new List<ParticleSystem> { jetParticles }); });
            waterSpecial.StartSpecial(anchor);
            waterSpecial.ActivateCollider();
            Engine.Tick(0.15f);
            Assert.True(waterSpecial.Collider.enabled && jetParticles.isPlaying);
            waterSpecial.StopSpecial();
            Engine.Tick(0.3f);
            waterSpecial.ActivateCollider();
            Engine.Run(5, 0.2f);
            Assert.True(waterSpecial.Collider.enabled);
            waterSpecial.StopSpecial();
            Engine.Tick(0.5f);
            Assert.True(waterSpecial.Collider.enabled && !jetParticles.isPlaying);
            Engine.Tick(0.2f);
            Assert.False(waterSpecial.Collider.enabled);
        }

        [Fact]
        public void AGroundCrackScrollsWithTheLevelUntilWellPastTheLeftEdge()
        {
            new GameObject("Speed").AddComponent<SpeedController>();
            var sequences = new GameObject("Sequences").AddComponent<SequenceController>();
            Set(sequences, "m_Mission", new EvacuateCityMission());
            Set(sequences, "m_RightScreenEdge", -1f);
            var sprite = Make<LandanoSprite>(l => l.gameObject.AddComponent<MeshRenderer>());
            var crack = Make<PrimalLeapGroundCrack>(c => Set(c, "m_Sprite", sprite));
            Assert.False(sprite.MeshRenderer.enabled);

            crack.ActivateSprite(new Vector3(0f, 5f, 0f));
            Assert.True(sprite.MeshRenderer.enabled && !crack.IsAvailable);
            // 600 units/s; the outer left edge is at -1244, so it hides past -1544.
            Engine.Run(25, 0.1f);
            Assert.Equal(-1500f, crack.transform.position.x, 1);
            Assert.True(sprite.MeshRenderer.enabled);
            Engine.Tick(0.1f);
            Assert.False(sprite.MeshRenderer.enabled);
            Assert.True(crack.IsAvailable);
            Engine.Tick(0.1f);
            Assert.Equal(-1560f, crack.transform.position.x, 1);
        }
    }
}
