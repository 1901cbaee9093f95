/*
 * Builds scrolling backdrop layers from bare GameObjects, seeds their private fields with Set, and
 * advances time with Engine.Tick to check where the pieces land. MakeLayer creates the pieces and
 * gives them to the layer's m_BackgroundMovingObjects before Init, which then places them. The
 * emitter test needs a speed controller, a sequence controller and a view to exist before
 * EnergonParticleEmitter.Instance is read.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BackdropTests : EngineTest
    {
        /// <summary>
        /// The optional build callback runs on each piece before the piece joins the list. The city
        /// test uses it to give every piece an end anchor.
        /// </summary>
        private static T MakeLayer<T>(int count, float width, System.Action<BackgroundMovingObject> build = null) where T : MovingObjectController
        {
            var pieces = new List<BackgroundMovingObject>();
            for (int i = 0; i < count; i++)
            {
                BackgroundMovingObject piece = new GameObject("Piece" + i).AddComponent<BackgroundMovingObject>();
                Set(piece, "m_Width", width);
                build?.Invoke(piece);
                pieces.Add(piece);
            }
            T layer = new GameObject(typeof(T).Name).AddComponent<T>();
            Set(layer, "m_BackgroundMovingObjects", pieces);
            return layer;
        }

        [Fact]
        public void CloudsSpreadAtDepthsOfTheirHeightAndComeBackPastTheRightEdge()
        {
            CloudsController clouds = MakeLayer<CloudsController>(6, 100f);
            clouds.Init(960f, -960f, 1f);
            var pieces = Get<List<BackgroundMovingObject>>(clouds, "m_BackgroundMovingObjects");
            foreach (BackgroundMovingObject cloud in pieces)
            {
                Vector3 p = cloud.transform.position;
                Assert.InRange(p.x, -960f, 960f);
                Assert.InRange(p.y, 250f, 650f);
                // The highest clouds are the farthest (z -0.1), the lowest the nearest (z -1.9).
                Assert.Equal(-0.1f - 1.8f * (650f - p.y) / 400f, p.z, 3);
                Assert.InRange(cloud.BaseSpeed, 10f, 50f);
            }

            BackgroundMovingObject first = pieces[0];
            float x = first.transform.position.x;
            Engine.Tick(0.5f);
            // A piece moves left by BaseSpeed times the elapsed time: at 30 per second, 0.5 s
            // moves it 15 units.
            Assert.Equal(x - first.BaseSpeed * 0.5f, first.transform.position.x, 3);

            // -1005 lies past the -960 left bound. After one tick the cloud sits at exactly 1010
            // whatever its speed, so the wrap sets x outright rather than moving it. A new speed
            // is then drawn from the same 10 to 50 range.
            first.transform.position = new Vector3(-1005f, 300f, 0f);
            Engine.Tick(0.5f);
            Assert.Equal(1010f, first.transform.position.x);
            Assert.InRange(first.BaseSpeed, 10f, 50f);
        }

        [Fact]
        public void FarCityPiecesStartWhereTheLastOneEnds()
        {
            FarCityController city = MakeLayer<FarCityController>(3, 400f, piece =>
            {
                var end = new GameObject("End").transform;
                end.SetParent(piece.transform);
                end.localPosition = new Vector3(200f, 0f, 0f);
                Set(piece, "m_EndAnchor", end);
            });
            city.Init(960f, -960f, 1f);
            var pieces = Get<List<BackgroundMovingObject>>(city, "m_BackgroundMovingObjects");
            // Each end anchor sits 200 right of its piece's center. With a width of 400, each new
            // piece centers 200 beyond the previous end anchor, which gives 0, 400 and 800.
            Assert.Equal(new[] { 0f, 400f, 800f }, pieces.ConvertAll(p => p.transform.position.x));

            // Moved off the left side, piece 0 goes after the current last piece: 800, plus 200 to
            // that piece's end anchor, plus 200 more gives 1200. Piece 1 then follows piece 0 the
            // same way, at 1600.
            pieces[0].transform.position = new Vector3(-1200f, 0f, 0f);
            Engine.Tick(0.1f);
            Assert.Equal(1200f, pieces[0].transform.position.x);
            pieces[1].transform.position = new Vector3(-1200f, 0f, 0f);
            Engine.Tick(0.1f);
            Assert.Equal(1600f, pieces[1].transform.position.x);
        }

        [Fact]
        public void AnimatedBackgroundScrubsItsAnimationByItsPosition()
        {
            var go = new GameObject("Background");
            Animator animator = go.AddComponent<Animator>();
            AnimatedBackground background = go.AddComponent<AnimatedBackground>();
            Set(background, "m_Animator", animator);
            background.Init();
            Assert.Equal("Anim", animator.CurrentStateName);

            // The normalized time follows (1900 - x) / 3800, so x = -950 gives 2850 / 3800 = 0.75.
            // Among these samples, local z is 0.01 only at x = 0.
            float[] xs = { 1900f, 0f, -950f, -1900f };
            float[] times = { 0f, 0.5f, 0.75f, 1f };
            for (int i = 0; i < xs.Length; i++)
            {
                go.transform.position = new Vector3(xs[i], 0f, 0f);
                Engine.Tick(0.02f);
                Assert.Equal(times[i], animator.CurrentNormalizedTime, 4);
                Assert.Equal(i == 1 ? 0.01f : 0f, go.transform.localPosition.z);
            }
            // Positions past either end clamp: after 2500 and then -2500, the time is 1, the same
            // as at -1900.
            go.transform.position = new Vector3(2500f, 0f, 0f);
            Engine.Tick(0.02f);
            go.transform.position = new Vector3(-2500f, 0f, 0f);
            Engine.Tick(0.02f);
            Assert.Equal(1f, animator.CurrentNormalizedTime);
        }
    
        [Fact]
        public void EnergonEmitterDriftsWithTheLevelAndResetsOnlyWithNoLiveParticles()
        {
            // The emitter instance comes from this registered prefab, whose particle system is
            // wired in through m_ParticleSystem.
            Resources.Register("Prefabs/Game/EnergonExplosions/SmallEnergonExplosion", Engine.Prefab("SmallEnergonExplosion", go =>
                Set(go.AddComponent<EnergonParticleEmitter>(), "m_ParticleSystem", go.AddComponent<ParticleSystem>())));
            SpeedController speed = new GameObject("Speed").AddComponent<SpeedController>();
            new GameObject("Sequences").AddComponent<SequenceController>();
            View view = new GameObject("GameView").AddComponent<View>();

            EnergonParticleEmitter emitter = EnergonParticleEmitter.Instance;
            ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
            Assert.Same(view.transform, emitter.transform.parent);
            // Ten ticks of 0.1 s drift the emitter to x = -600, which is 600 units per second.
            Engine.Run(10, 0.1f);
            Assert.Equal(-600f, emitter.transform.position.x, 2);
            // Emitting at local x = 5 places the particles at 605, adding back the emitter's
            // 600-unit drift. One call emits 25 particles.
            emitter.EmitParticles(new Vector3(5f, 20f, 1f));
            Assert.Equal(new Vector3(605f, 20f, 1f), particles.LastEmitParams.position);
            Assert.Equal(25, particles.EmittedCount);

            // Even at -30050, the emitter keeps drifting while particles from the emission above
            // are live. Once speed is zero and six seconds pass, it is back at 0, and emission
            // uses the raw position.
            emitter.transform.position = new Vector3(-29990f, 0f, 0f);
            Engine.Tick(0.1f);
            Assert.Equal(-30050f, emitter.transform.position.x, 2);
            speed.SetSpeedMultiplier(0f, 0f, DG.Tweening.Ease.Linear, true);
            Engine.Run(60, 0.1f);
            Assert.Equal(0f, emitter.transform.position.x);
            emitter.EmitParticles(new Vector3(5f, 20f, 1f));
            Assert.Equal(5f, particles.LastEmitParams.position.x);
        }
    }
}
