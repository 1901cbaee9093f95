/*
 * Defines PieceTest, the base of the set-piece tests, and tests character specials over time.
 * Before each test PieceTest kills all running DOTween tweens and registers main and GUI camera
 * prefabs. It also supplies helpers that create components, children, lists and character states.
 * The tests build a character with a special mode, several special effects and a ground crack.
 * They then move time forward with Engine.Tick and Engine.Run and check particle playback,
 * collider state, positions and scales at set points.
 */
using System.Collections.Generic;
using TelraTia.LandanoAnimations;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Helpers of the set-piece tests: objects filled as the inspector would, then woken.</summary>
    public abstract class PieceTest : EngineTest
    {
        /// <summary>
        /// KillAll runs first so that tweens left from an earlier test cannot move objects or fire
        /// callbacks in this one.
        /// </summary>
        protected PieceTest()
        {
            DG.Tweening.DOTween.KillAll();
            Resources.Register("Prefabs/Cameras/MainCamera", Engine.Prefab("MainCamera", go => go.AddComponent<Camera>()));
            Resources.Register("Prefabs/Cameras/GUICamera", Engine.Prefab("GUICamera", go => go.AddComponent<Camera>()));
        }

        /// <summary>
        /// Creates a new GameObject named name under parent. If the object already has a T (a
        /// Transform, for instance), that one is returned instead of adding a second.
        /// </summary>
        protected static T Child<T>(Component parent, string name) where T : Component
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child.GetComponent<T>() ?? child.AddComponent<T>();
        }

        /// <summary>
        /// The GameObject is named after the component type.
        /// </summary>
        protected static T New<T>() where T : Component
        {
            return new GameObject(typeof(T).Name).AddComponent<T>();
        }

        protected static List<T> List<T>(params T[] items)
        {
            return new List<T>(items);
        }

        /// <summary>
        /// Builds a CharacterState with the given string id and sub-states, which the tests select
        /// by id through ChangeState.
        /// </summary>
        protected static CharacterState State(string id, params CharacterState[] subStates)
        {
            return Make<CharacterState>("m_StateId", id, "m_SubStates", List(subStates));
        }
    }

    public class SpecialsTests : PieceTest
    {
        [Fact]
        public void TheCharactersSpecialModeRunsItsSpecialAndFlame()
        {
            // The rig holds FX_Anchor, where the flame container is expected to move on entering
            // the mode. The flame's Idle clip lasts 1 s, and the container is the flame's parent.
            var light = New<ParticleSystem>();
            var rig = New<LandanoAnimator>();
            Transform fxAnchor = Child<Transform>(rig, "FX_Anchor");
            var flame = Make<LandanoAnimatedSprite>("m_Clips", List(new LandanoAnimatedSprite.Clip { m_Name = "Idle", m_Duration = 1f }));
            Transform container = new GameObject("FlameContainer").transform;
            flame.transform.SetParent(container);
            var specialMode = Make<QuickShadowSpecialModeState>("m_StateId", "SPECIAL_MODE", "m_SubStates", List(State("RUNNING"), State("JUMPING")),
                "m_SpecialFlameFXContainer", container, "m_SpecialFlameFX", flame);
            var character = Make<Character>("m_CharacterId", GameEnums.eCharacters.CHASE, "m_States", List(State("BOT_MODE"), specialMode),
                "m_AnimationController", Make<AnimationDataController>("m_Animator", rig), "m_Special", Make<ChaseLightJumpSpecial>("m_ParticleSystem", light));
            // The special power anchor child is added before UpdateCharacterAnchor runs.
            Child<Transform>(character, "SpecialPowerAnchor_child");
            character.gameObject.AddComponent<CharacterAnchors>().UpdateCharacterAnchor();
            Engine.Tick(0.1f);
            Assert.False(flame.gameObject.activeSelf);

            // Entering the mode parents the flame under FX_Anchor and scales it in.
            character.ChangeState("SPECIAL_MODE");
            Assert.True(container.parent == fxAnchor && flame.gameObject.activeSelf && Get<bool>(flame, "m_IsPlaying"));
            // After 0.6 s the scale-in has finished at one.
            Engine.Run(6, 0.1f);
            Assert.Equal(Vector3.one, container.localScale);

            // The special move runs the special from the special power anchor until it lands.
            character.OnActionPress();
            // The zero tick lets a frame pass without moving time before the particles are
            // checked. The light then plays at the special power anchor offset by (-25,0,20). By 1
            // s the mode is back in RUNNING and the light has stopped.
            Engine.Tick(0.2f);
            Engine.Tick(0f);
            Vector3 anchor = character.CharacterAnchors.SpecialPowerAnchor.position;
            Assert.True(light.isPlaying && anchor.y > 0f);
            Assert.Equal(anchor + new Vector3(-25f, 0f, 20f), light.transform.position);
            Engine.Run(4, 0.2f);
            Assert.Equal(eCharacterSubStateId.RUNNING, specialMode.CurrentSubState.StateId);
            Assert.False(light.isPlaying);

            // Leaving the mode scales the flame out, then hides it; coming back meanwhile keeps it.
            character.ChangeState("BOT_MODE");
            // At 0.3 s into the scale-out the flame is still active. Re-entering then must cancel
            // the hide, so 0.6 s later it is active at scale one. A second exit reaches scale zero
            // by 0.6 s and leaves the flame inactive and not playing.
            Engine.Tick(0.3f);
            Assert.True(flame.gameObject.activeSelf);
            character.ChangeState("SPECIAL_MODE");
            Engine.Run(6, 0.1f);
            Assert.True(flame.gameObject.activeSelf);
            Assert.Equal(Vector3.one, container.localScale);
            character.ChangeState("BOT_MODE");
            Engine.Tick(0.3f);
            Engine.Run(3, 0.1f);
            Assert.Equal(Vector3.zero, container.localScale);
            Assert.False(flame.gameObject.activeSelf || Get<bool>(flame, "m_IsPlaying"));
        }

        [Fact]
        public void SpecialsPlayFollowAndStopAsTheirCommentsSay()
        {
            var anchor = new GameObject("Anchor").transform;
            anchor.position = new Vector3(10f, 20f, 0f);
            var dust = New<ParticleSystem>();
            // The boulder dust plays at the anchor's position.
            Make<BoulderJumpSpecial>("m_FXAnchor", dust.transform, "m_DustParticles", List(dust)).StartSpecial(anchor);
            Assert.True(dust.isPlaying && dust.transform.position.Equals(anchor.position));

            // At 0.4 s the blades are not playing yet but sit at the anchor plus m_PositionOffset,
            // (10,20,0)+(5,0,0). Both jets play, with and without an anchor, the first with a
            // start lifetime of 0.245, and the landing collider is still on after StopSpecial. At
            // 0.6 s the blades play and the collider is off. At 0.9 s the lifetime is 0.32 and
            // both jets have stopped.
            ParticleSystem blades = New<ParticleSystem>(), jet = New<ParticleSystem>(), unanchoredJet = New<ParticleSystem>();
            var optimus = Make<OptimusWingBladeJumpSpecial>("m_ParticleSystem", blades, "m_PositionOffset", new Vector3(5f, 0f, 0f));
            var landing = Make<PrimalLeapLandingSpecial>("m_Collider", New<BoxCollider2D>(), "m_LandingParticles", New<ParticleSystem>());
            Make<WaterJetJumpSpecial>("m_JetAnchor", New<Transform>(), "m_JetParticles", List(jet)).StartSpecial(anchor);
            Make<WaterJetJumpSpecial>("m_JetAnchor", New<Transform>(), "m_JetParticles", List(unanchoredJet)).StartSpecial();
            optimus.StartSpecial(anchor);
            landing.StartSpecial(anchor);
            landing.ActivateCollider();
            landing.StopSpecial();
            Engine.Tick(0.4f);
            Assert.True(!blades.isPlaying && blades.transform.position.Equals(new Vector3(15f, 20f, 0f)));
            Assert.Equal(0.245f, jet.startLifetime, 3);
            Assert.True(landing.Collider.enabled && jet.isPlaying && unanchoredJet.isPlaying);
            Engine.Tick(0.2f);
            Assert.True(blades.isPlaying && !landing.Collider.enabled);
            Engine.Tick(0.3f);
            Assert.Equal(0.32f, jet.startLifetime, 3);
            Assert.False(jet.isPlaying || unanchoredJet.isPlaying);

            // Primal rage: a wave at once, another after the delay, each on the anchor; all reset on stop.
            var waves = new List<AnimationDataController>();
            for (int i = 0; i < 3; i++)
            {
                var waveRig = New<LandanoAnimator>();
                Set(waveRig, "m_Clips", List(new LandanoAnimator.ClipData { Name = "play", Length = 1f }));
                waves.Add(waveRig.gameObject.AddComponent<AnimationDataController>());
                Set(waves[i], "m_Animator", waveRig);
            }
            var rage = Make<PrimalRageSpecial>("m_AnimationControllers", waves, "m_AnchorOffset", new Vector3(0f, 1f, 0f));
            rage.StartSpecial(anchor);
            Assert.True(waves[0].gameObject.activeSelf && !waves[1].gameObject.activeSelf);
            // The anchor moves after the start. At 0.3 s the second wave plays and the third is
            // still hidden, while the first has followed to (30,21,0), the anchor plus
            // m_AnchorOffset.
            anchor.position = new Vector3(30f, 20f, 0f);
            Engine.Tick(0.3f);
            Assert.True(waves[1].Animator.IsPlaying() && !waves[2].gameObject.activeSelf);
            Assert.Equal(new Vector3(30f, 21f, 0f), waves[0].transform.position);
            // Stopping hides and stops every wave and puts the first back at local zero.
            rage.StopSpecial();
            Assert.All(waves, w => Assert.False(w.gameObject.activeSelf || w.Animator.IsPlaying()));
            Assert.Equal(Vector3.zero, waves[0].transform.localPosition);

            // Quick shadow dash: the collider spans twice the anchor-to-target distance while the target tweens.
            var dashCollider = New<BoxCollider2D>();
            var end = New<Transform>();
            end.localPosition = new Vector3(500f, 0f, 0f);
            // With a linear ease and the end 500 along x from an anchor at zero, the collider is
            // on and 500 wide at 0.375 s. At 0.775 s it is off, with a width of 0.
            var dash = Make<QuickShadowDashSpecial>("m_Collider", dashCollider, "m_EndAnchor", end, "m_ColliderExpandTarget", New<Transform>(), "m_SpecialEase", DG.Tweening.Ease.Linear);
            anchor.position = Vector3.zero;
            dash.StartSpecial(anchor);
            Engine.Tick(0.375f);
            Assert.True(dashCollider.enabled);
            Assert.Equal(500f, dashCollider.size.x, 3);
            Engine.Tick(0.4f);
            Assert.True(!dashCollider.enabled && dashCollider.size.x == 0f);

            // Water jet: a first shot starts the stream, a second stops it with a splash.
            ParticleSystem stream = New<ParticleSystem>(), splash = New<ParticleSystem>();
            var waterJet = Make<WaterJet>("m_WaterParticule", stream, "m_FinalWaterSplash", splash);
            waterJet.Shoot(anchor);
            Assert.True(stream.isPlaying && !splash.isPlaying);
            waterJet.Shoot(anchor);
            Assert.True(!stream.isPlaying && splash.isPlaying);

            // Water jet special: collider on 0.1 s after activation, off 0.6 s after the stop, a newer call winning.
            var jetParticles = New<ParticleSystem>();
            var waterSpecial = Make<WaterJetSpecial>("m_Collider", New<BoxCollider2D>(), "m_JetParticles", List(jetParticles));
            // The collider is on by 0.15 s. A stop, then another activation 0.3 s later, keeps it
            // on through the next second. The last stop ends the particles at once but leaves the
            // collider on at 0.5 s and off at 0.7 s.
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
            New<SpeedController>();
            // A sequence controller with an EvacuateCityMission and m_RightScreenEdge at -1 is set
            // up for the crack. Its sprite renderer stays disabled until ActivateSprite.
            Make<SequenceController>("m_Mission", new EvacuateCityMission(), "m_RightScreenEdge", -1f);
            var sprite = New<MeshRenderer>().gameObject.AddComponent<LandanoSprite>();
            var crack = Make<PrimalLeapGroundCrack>("m_Sprite", sprite);
            Assert.False(sprite.MeshRenderer.enabled);

            crack.ActivateSprite(new Vector3(0f, 5f, 0f));
            Assert.True(sprite.MeshRenderer.enabled && !crack.IsAvailable);
            // 600 units/s; the outer left edge is at -1244, so it hides past -1544.
            Engine.Run(25, 0.1f);
            // After 2.5 s at 600 units/s the crack has moved from 0 to -1500 and is still shown.
            // One more 0.1 s tick takes it to -1560, past -1544, so it hides and becomes
            // available. The tick after that leaves x at -1560, so it stops scrolling once hidden.
            Assert.Equal(-1500f, crack.transform.position.x, 1);
            Assert.True(sprite.MeshRenderer.enabled);
            Engine.Tick(0.1f);
            Assert.True(!sprite.MeshRenderer.enabled && crack.IsAvailable);
            Engine.Tick(0.1f);
            Assert.Equal(-1560f, crack.transform.position.x, 1);
        }
    }
}
