using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SpecialsTests : EngineTest
    {
        /// <summary>Adds T to an inactive object, fills its fields, then wakes it.</summary>
        private static T Make<T>(System.Action<T> configure) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T component = go.AddComponent<T>();
            configure(component);
            go.SetActive(true);
            return component;
        }

        private static ParticleSystem Particles(string name)
        {
            return new GameObject(name).AddComponent<ParticleSystem>();
        }

        private static BoxCollider2D Collider()
        {
            return new GameObject("Collider").AddComponent<BoxCollider2D>();
        }

        [Fact]
        public void SpecialsPlayFollowAndStopAsTheirCommentsSay()
        {
            var anchor = new GameObject("Anchor").transform;
            anchor.position = new Vector3(100f, 50f, 0f);

            // Boulder: dust placed on the anchor and played.
            var dust = Particles("Dust");
            var fxAnchor = new GameObject("FX").transform;
            var boulder = Make<BoulderJumpSpecial>(s => { Set(s, "m_FXAnchor", fxAnchor); Set(s, "m_DustParticles", new List<ParticleSystem> { dust }); });
            boulder.StartSpecial(anchor);
            Assert.Equal(anchor.position, fxAnchor.position);
            Assert.True(dust.isPlaying);

            // Chase: the light follows the anchor pushed back by the offset until stopped.
            var light = Particles("Light");
            light.Play();
            var chase = Make<ChaseLightJumpSpecial>(s => Set(s, "m_ParticleSystem", light));
            Assert.False(light.isPlaying);
            chase.StartSpecial(anchor);
            anchor.position = new Vector3(200f, 50f, 0f);
            Engine.Tick(0.1f);
            Assert.Equal(new Vector3(175f, 50f, 20f), light.transform.position);
            chase.StopSpecial();
            anchor.position = new Vector3(300f, 50f, 0f);
            Engine.Tick(0.1f);
            Assert.False(light.isPlaying);
            Assert.Equal(new Vector3(175f, 50f, 20f), light.transform.position);

            // Primal leap landing: collider on when activated, still on just after the stop, off 0.5 s later.
            var landingCollider = Collider();
            var landing = Make<PrimalLeapLandingSpecial>(s => { Set(s, "m_Collider", landingCollider); Set(s, "m_LandingParticles", Particles("Landing")); });
            Assert.False(landingCollider.enabled);
            landing.StartSpecial(anchor);
            landing.ActivateCollider();
            landing.StopSpecial();
            Engine.Tick(0.4f);
            Assert.True(landingCollider.enabled);
            Engine.Tick(0.2f);
            Assert.False(landingCollider.enabled);

            // Quick shadow dash: the collider grows to twice the anchor-to-target distance while the target tweens.
            var dashCollider = Collider();
            var endAnchor = new GameObject("End").transform;
            endAnchor.localPosition = new Vector3(500f, 0f, 0f);
            var expand = new GameObject("Expand").transform;
            var dash = Make<QuickShadowDashSpecial>(s =>
            {
                Set(s, "m_Collider", dashCollider); Set(s, "m_EndAnchor", endAnchor); Set(s, "m_ColliderExpandTarget", expand);
                Set(s, "m_SpecialEase", DG.Tweening.Ease.Linear); Set(s, "m_SpecialMovementDuration", 1f);
            });
            anchor.position = Vector3.zero;
            dash.StartSpecial(anchor);
            Assert.True(dashCollider.enabled);
            Engine.Tick(0.5f);
            Assert.Equal(500f, dashCollider.size.x, 3);
            Engine.Tick(0.6f);
            Assert.False(dashCollider.enabled);
            Assert.Equal(0f, dashCollider.size.x);

            // Water jet: a first shot starts the stream, a second stops it with a splash.
            var stream = Particles("Stream");
            var splash = Particles("Splash");
            var jet = Make<WaterJet>(p => { Set(p, "m_WaterParticule", stream); Set(p, "m_FinalWaterSplash", splash); });
            jet.Shoot(anchor);
            Assert.True(stream.isPlaying && Get<bool>(jet, "m_IsShooting") && !splash.isPlaying);
            jet.Shoot(anchor);
            Assert.True(!stream.isPlaying && !Get<bool>(jet, "m_IsShooting") && splash.isPlaying);

            // Water jet special: collider on 0.1 s after activation, off 0.6 s after the stop, the newer call winning.
            var jetCollider = Collider();
            var jetParticles = Particles("Jet");
            var waterSpecial = Make<WaterJetSpecial>(s => { Set(s, "m_Collider", jetCollider); Set(s, "m_JetParticles", new List<ParticleSystem> { jetParticles }); });
            waterSpecial.StartSpecial(anchor);
            Assert.True(jetParticles.isPlaying);
            waterSpecial.ActivateCollider();
            Engine.Tick(0.15f);
            Assert.True(jetCollider.enabled);
            waterSpecial.StopSpecial();
            Engine.Tick(0.3f);
            waterSpecial.ActivateCollider();
            Engine.Run(5, 0.2f);
            Assert.True(jetCollider.enabled);
            waterSpecial.StopSpecial();
            Assert.False(jetParticles.isPlaying);
            Engine.Tick(0.5f);
            Assert.True(jetCollider.enabled);
            Engine.Tick(0.2f);
            Assert.False(jetCollider.enabled);
        }
    }
}
