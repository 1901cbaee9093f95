/*
 * Tests the Morbot King level pieces: the disaster machine controller on its own, a full Morbot
 * King intro run frame by frame, a tutorial variant, and the leader's charging effect and two shot
 * incidents. Each test builds components with Make, New and Machine, joins them in a context
 * through Context, then moves time forward with Engine.Tick or Engine.Run. It then checks
 * positions, active flags, animation names and looping audio. The constructor's Level call sets
 * the shared CurrentLevelData, so a test that needs another mission or game type calls Level again
 * before it builds anything that reads it.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the character, lane and level data made in the
    /// constructor are rebuilt every time.
    /// </summary>
    public class MorbotTests : PieceTest
    {
        /// <summary>A catch-baddies level with no mission: Init only begins the intro, if it has one.</summary>
        private class CatchBaddiesContext : DisasterMachineContext
        {
            /// <summary>
            /// Skipping the base Init means no mission is loaded. With a null intro no state is
            /// entered at all, which lets the charge test build this context with every
            /// collaborator null.
            /// </summary>
            public override void Init() { if (m_IntroState != null) ChangeState(m_IntroState); }
            /// <summary>
            /// Without an intro, Update does nothing, so ticking the engine runs no base update
            /// while no state has been entered.
            /// </summary>
            protected override void Update() { if (m_IntroState != null) base.Update(); }
            protected override void LoadMission() { }
        }

        /// <summary>
        /// The exact position the machine is expected to sit at while the intro keeps it out of
        /// view; it is compared with exact equality.
        /// </summary>
        private static readonly Vector3 HIDDEN = new Vector3(0f, 9999f, 9999f);
        /// <summary>
        /// Shared by the constructor and Context. The character is placed on the top lane before
        /// any context sees it, and the intro test later checks that it ends at m_TopLane's
        /// CharacterAnchor.
        /// </summary>
        private readonly Character m_Character;
        private readonly Lane m_TopLane;

        /// <summary>
        /// Order matters: the lane exists before PlaceOnLane, and Level runs last to select mission
        /// 7 of MORBOT_KING, which the machine test expects to give a REAL machine.
        /// </summary>
        public MorbotTests()
        {
            m_TopLane = Make<Lane>("m_CharacterAnchor", New<Transform>());
            m_Character = Make<Character>("m_CharacterId", GameEnums.eCharacters.CHASE);
            m_Character.PlaceOnLane(m_TopLane);
            Level(7, GameEnums.eGameType.MORBOT_KING);
        }

        /// <summary>
        /// Replaces the level data on the DisasterManager singleton, with one playable character
        /// and one MORBOT_LEADER play state. The tests set it before Initialize or before the
        /// context's first tick.
        /// </summary>
        private static void Level(int mission, GameEnums.eGameType type)
        {
            DisasterManager.Instance.CurrentLevelData = new CurrentLevelData(GameEnums.eLevel.GRIFFIN_ROCK, mission, type,
                List(GameEnums.eCharacters.CHASE), List(GameEnums.ePlayStateType.MORBOT_LEADER));
        }

        /// <summary>
        /// Reads AudioManager's private looping-clip table, keyed by loop id. Tests check whether a
        /// key is present to see whether a loop has started or stopped.
        /// </summary>
        private static Dictionary<string, string> Loops()
        {
            return Get<Dictionary<string, string>>(AudioManager.Instance, "m_LoopingClips");
        }

        /// <summary>
        /// Builds a context of type T around the shared lane and character. SpeedController,
        /// SequenceController and GameUI (with a RobotUI object and a touch controller) are created
        /// first, so they already exist when the context is made. Intro, machine and group may be
        /// null, as the charge test passes them.
        /// </summary>
        private T Context<T>(GamePlayIntroState intro, DisasterMachineController machine, MorbotGroupController group) where T : DisasterMachineContext
        {
            New<SpeedController>();
            New<SequenceController>();
            Make<GameUI>("m_RobotUI", new GameObject("RobotUI"), "m_TouchController", New<InGameUIController>());
            return Make<T>("m_PlayState", New<GamePlayState>(), "m_TopLane", m_TopLane, "m_Characters", List(m_Character),
                "m_IntroState", intro, "m_DisasterMachineController", machine, "m_MorbotGroupController", group);
        }

        /// <summary>
        /// Builds a machine with the given beam material on its renderer, a start point of (0,10,0)
        /// and a landing point of (100,0,-5).
        /// </summary>
        private static DisasterMachineController Machine(Material beam)
        {
            var renderer = New<MeshRenderer>();
            renderer.material = beam;
            var fields = new List<object> { "m_AnimationDataController", New<AnimationDataController>(), "m_StartUpParticles", New<ParticleSystem>(),
                "m_ExplosionParticles", New<ParticleSystem>(), "m_OrbSprite", New<BraroDor>(), "m_BeamRenderer", renderer,
                "m_InitialPosition", new Vector3(0f, 10f, 0f), "m_LandPosition", new Vector3(100f, 0f, -5f) };
            // Each of the five clips is named after its field, and the first boolean is true only
            // for m_IdleRetracted and m_BeamLoop.
            foreach (string clip in new[] { "m_IdleRetracted", "m_Activation", "m_StartCharging", "m_ChargeEnd", "m_BeamLoop" })
                fields.AddRange(new object[] { clip, new AnimationDataController.PlayerAnimationData(clip, clip == "m_IdleRetracted" || clip == "m_BeamLoop", false, 1f, 0f) });
            // Ground crack, light beam and drill are plain GameObjects, so Active can read their
            // activeSelf after each phase.
            foreach (string part in new[] { "m_GroundCrack", "m_LightBeam", "m_Drill" })
                fields.AddRange(new object[] { part, new GameObject(part) });
            return Make<DisasterMachineController>(fields.ToArray());
        }

        /// <summary>
        /// True only when every named part's activeSelf equals active; with no parts it returns
        /// true, as Array.TrueForAll does on an empty array.
        /// </summary>
        private static bool Active(DisasterMachineController machine, bool active, params string[] parts)
        {
            return System.Array.TrueForAll(parts, part => Get<GameObject>(machine, part).activeSelf == active);
        }

        [Fact]
        public void TheDisasterMachineTakesItsTypeActivatesLandsAndFollows()
        {
            // The shared black material is the baseline. After a DECOY initialize turns the beam
            // red, this material must still be black, and m_BeamMaterial must not be the same
            // object.
            var shared = new Material((Shader)null) { color = Color.black };
            DisasterMachineController machine = Machine(shared);

            // Initialize(true) on mission 7 gives a REAL machine at its initial position, with
            // beam and drill shown and the WM loop playing.
            machine.Initialize(true);
            Assert.Equal(new Vector3(0f, 10f, 0f), machine.transform.position);
            Assert.True(Active(machine, true, "m_LightBeam", "m_Drill") && Loops().ContainsKey("WM"));
            Assert.NotSame(shared, Get<Material>(machine, "m_BeamMaterial"));
            Assert.Equal(DisasterMachineController.DisasterMachineType.REAL, machine.Type);
            Assert.Equal(Color.black, Get<Material>(machine, "m_BeamMaterial").color);

            // Mission 3 makes the next Initialize a DECOY: beam material and orb sprite turn red,
            // all three parts are hidden and the WM loop is gone.
            Level(3, GameEnums.eGameType.MORBOT_KING);
            machine.Initialize();
            Assert.Equal(DisasterMachineController.DisasterMachineType.DECOY, machine.Type);
            Assert.Equal(Color.red, Get<Material>(machine, "m_BeamMaterial").color);
            Assert.Equal(Color.red, Get<BraroDor>(machine, "m_OrbSprite").color);
            Assert.Equal(Color.black, shared.color);
            Assert.True(Active(machine, false, "m_LightBeam", "m_Drill", "m_GroundCrack") && !Loops().ContainsKey("WM"));

            // At 1.1 s the drill and crack are on and the beam is still off. At 3.1 s the beam is
            // on and m_OnMachineActivated has fired exactly once.
            int activated = 0;
            machine.m_OnMachineActivated = () => activated++;
            machine.ActivateMachine();
            Engine.Run(11, 0.1f);
            Assert.True(Active(machine, true, "m_Drill", "m_GroundCrack") && Active(machine, false, "m_LightBeam"));
            Engine.Run(20, 0.1f);
            Assert.True(Active(machine, true, "m_LightBeam") && activated == 1);

            bool landed = false;
            machine.m_OnLanded = () => landed = true;
            // The landing goes from (0,10,0) toward m_LandPosition (100,0,-5). At 0.5 s the
            // machine is expected at x 50, halfway, with z already at -5 and y at 20, above both
            // ends. By 1.1 s it sits exactly on the landing point and m_OnLanded has run.
            machine.LandOnGround(new Vector3(0f, 10f, 0f));
            Engine.Run(5, 0.1f);
            Assert.Equal(new Vector3(50f, 20f, -5f), machine.transform.position);
            Engine.Run(6, 0.1f);
            Assert.True(landed && machine.transform.position.Equals(new Vector3(100f, 0f, -5f)));

            // The anchor moves only after following starts, so the machine must track its live
            // position. After 3 s it is at z -385 of the anchor's -500, with x kept between 0 and
            // 1.
            var anchor = New<Transform>();
            machine.StartFollowingAnchor(anchor);
            anchor.position = new Vector3(0f, 0f, -500f);
            Engine.Run(30, 0.1f);
            Assert.Equal(-385f, machine.transform.position.z);
            Assert.InRange(machine.transform.position.x, 0f, 1f);

            // Destroyed idle leaves only the ground crack shown and starts the explosion
            // particles.
            machine.SetToDestroyedIdle();
            Assert.True(Active(machine, true, "m_GroundCrack") && Active(machine, false, "m_Drill", "m_LightBeam"));
            Assert.True(Get<ParticleSystem>(machine, "m_ExplosionParticles").isPlaying);
        }

        /// <summary>
        /// Returns the name of the animation the morbot's AnimationDataController holds in its
        /// private m_CurrentAnimation.
        /// </summary>
        private static string Playing(MorbotContext morbot)
        {
            var animation = Get<AnimationDataController>(morbot, "m_AnimationController");
            return Get<AnimationDataController.PlayerAnimationData>(animation, "m_CurrentAnimation").m_AnimationName;
        }

        [Fact]
        public void TheMorbotKingLevelRunsItsIntroTimelineOnceTheMorbotsAreLoaded()
        {
            Program.RegisterPrefabs();
            New<MiniGameCameraHandler>();
            New<SequencePoolController>();
            // Registers Leader and Grunt prefabs under the asset keys the group lists. Each
            // carries a MorbotContext with an animation controller and a MachineAnchor child.
            // After the first tick the group must hold both of them.
            foreach (string name in new[] { "Leader", "Grunt" })
            {
                Resources.Register("Morbots/" + name, Engine.Prefab(name, go =>
                {
                    var morbot = go.AddComponent<MorbotContext>();
                    Set(morbot, "m_AnimationController", go.AddComponent<AnimationDataController>());
                    Set(morbot, "m_DisasterMachineAnchor", Child<Transform>(morbot, "MachineAnchor"));
                }));
            }
            var group = Make<MorbotGroupController>("m_MorbotAssetKeys", List("Morbots/Leader", "Morbots/Grunt"), "m_MorbotAnchors", List(New<Transform>(), New<Transform>()));
            DisasterMachineController machine = Machine(new Material((Shader)null));
            // The portal starts inactive at (-300,100,0). The intro must show it during the
            // character's entry and hide it again by the end.
            var portal = new GameObject("Portal");
            portal.transform.position = new Vector3(-300f, 100f, 0f);
            portal.SetActive(false);
            var intro = Make<DisasterMachineIntroState>("m_CharacterPortal", portal);
            GamePlayContextMorbotKing context = Context<GamePlayContextMorbotKing>(intro, machine, group);

            // Out of the tutorial with a Morbot leader to play, the machine is pre-activated and hidden.
            Engine.Tick(0.05f);
            List<MorbotContext> morbots = Get<List<MorbotContext>>(group, "m_Morbots");
            Assert.Equal(2, morbots.Count);
            Assert.Equal("INTRO_DEFUSE", VOController.CurrentVoiceOverId);
            Assert.True(Active(machine, true, "m_LightBeam") && machine.transform.position.Equals(HIDDEN));
            Assert.Equal("idle", Playing(group.LeaderMorbotContext));

            // Checkpoints in 0.05 s steps: the leader shoots by 0.25 s. At 2.1 s the portal is on
            // and the grunt idles, and at 3.15 s every morbot is alert.
            Engine.Run(4, 0.05f);
            Assert.Equal("shoot", Playing(group.LeaderMorbotContext));
            Engine.Run(37, 0.05f);
            Assert.True(portal.activeSelf && Playing(morbots[1]) == "idle");
            Engine.Run(21, 0.05f);
            Assert.All(morbots, m => Assert.Equal("alert", Playing(m)));
            // At 5.65 s the machine follows an anchor, its beam is off and it is out of the hidden
            // spot. At 6.85 s it is hidden again and no longer following, while the character is
            // still inactive.
            Engine.Run(50, 0.05f);
            Assert.True(machine.IsFollowingAnchor && Active(machine, false, "m_LightBeam") && !machine.transform.position.Equals(HIDDEN));
            Engine.Run(24, 0.05f);
            Assert.True(!machine.IsFollowingAnchor && machine.transform.position.Equals(HIDDEN));
            Assert.False(m_Character.gameObject.activeSelf);
            // By 7.15 s the character is shown, and at 7.75 s it stands on the top lane anchor,
            // the intro is done and the portal is hidden.
            Engine.Run(6, 0.05f);
            Assert.True(m_Character.gameObject.activeSelf);
            Engine.Run(12, 0.05f);
            Assert.Equal(m_TopLane.CharacterAnchor.position, m_Character.transform.position);
            Assert.True(intro.IsDone && !portal.activeSelf);
            // One more tick lets the context leave the finished intro for PLAY, whose active
            // mission starts with the MorbotChase sequence.
            Engine.Tick(0.05f);
            Assert.Equal(eGamePlayStateID.PLAY, context.CurrentState.StateId);
            Assert.Equal("MorbotChase", context.ActiveMission.SequenceDatas[0].Name);
        }

        [Fact]
        public void InTheTutorialTheMachineIsNotPreActivatedNorHidden()
        {
            // The FTUX game type on the same mission 7: after a tick the machine is still at its
            // initial (0,10,0) and has not been moved to HIDDEN.
            Level(7, GameEnums.eGameType.FTUX);
            DisasterMachineController machine = Machine(new Material((Shader)null));
            // CatchBaddiesContext loads no mission, so only the intro acts on the machine.
            Context<CatchBaddiesContext>(Make<DisasterMachineIntroState>("m_CharacterPortal", new GameObject()), machine, New<MorbotGroupController>());
            Engine.Tick(0.05f);
            Assert.Equal(new Vector3(0f, 10f, 0f), machine.transform.position);
        }

        [Fact]
        public void TheLeadersChargeAndShotsLandBeforeTheirHazardsAct()
        {
            // A context with no intro, machine or group; it only creates the supporting
            // controllers, and its Update does nothing.
            Context<CatchBaddiesContext>(null, null, null);
            var view = New<View>();
            Resources.Register("Audio/SFX/TRR_MB_Charge_START", AudioClip.Create("TRR_MB_Charge_START", 5f));
            var visual = new GameObject("Visual");
            var spark = New<ParticleSystem>();
            var effect = Make<MorbotLeaderChargingEffect>("m_VisualHolder", visual, "m_ParticleContainer", spark.transform, "m_ParticleSystems", List(spark));
            var leader = New<Transform>();
            // The effect is expected to sit under the View that was created before it.
            Assert.Same(view.transform, effect.transform.parent);
            // Charging twice must play the START clip only once and map the loop id to the LOOP
            // clip. The visual is shown under the leader at local (0,-50,0), with the spark
            // playing.
            effect.Charge(leader, 1f);
            effect.Charge(leader, 1f);
            Assert.Single(Get<List<AudioClip>>(AudioManager.Instance, "m_PlayingClips"));
            Assert.Equal("TRR_MB_Charge_LOOP", Loops()["MorbotChargingSFX"]);
            Assert.True(visual.activeSelf && spark.isPlaying && visual.transform.parent == leader);
            Assert.Equal(new Vector3(0f, -50f, 0f), visual.transform.localPosition);
            // At 0.5 s the visual's x scale is still between 2 and 174. At 1.1 s it is exactly
            // (175,175,1) and the spark has stopped.
            Engine.Run(5, 0.1f);
            Assert.InRange(visual.transform.localScale.x, 2f, 174f);
            Engine.Run(6, 0.1f);
            Assert.Equal(new Vector3(175f, 175f, 1f), visual.transform.localScale);
            Assert.False(spark.isPlaying);
            // StopCharge hides the visual and removes the charging loop.
            effect.StopCharge();
            Assert.False(visual.activeSelf || Loops().ContainsKey("MorbotChargingSFX"));

            // The road incident's visuals appear when its projectile lands on it.
            var rubble = new GameObject("Rubble");
            var road = Make<MorbotLeaderShootRoadIncident>("m_IncidentProjectile", New<IncidentProjectile>(), "m_ObjectsToHideOnImpact", List(rubble));
            // The projectile is spawned from (0,500,0). At 0.3 s the rubble is still inactive; at
            // 0.6 s it is active and the projectile sits at the incident's position.
            road.Init(1000f, -1000f, 1f, false, GameEnums.eLane.TOP);
            road.SpawnProjectile(new Vector3(0f, 500f, 0f));
            Engine.Tick(0.3f);
            Assert.False(rubble.activeSelf);
            Engine.Tick(0.3f);
            Assert.True(rubble.activeSelf);
            Assert.Equal(road.transform.position, Get<IncidentProjectile>(road, "m_IncidentProjectile").transform.position);

            // The shooting incident is still and harmless until the shot reaches its target hint.
            var warning = new GameObject("Warning");
            var hazardCollider = New<BoxCollider2D>();
            var hazard = Make<MorbotLeaderShootingIncident>("m_TargetHint", Make<TargetHint>("m_Visual", warning), "m_IncidentProjectile", New<IncidentProjectile>(),
                "m_Collider", hazardCollider, "m_BaseSpeed", 100f);
            // Right after Init the collider and warning are off. With a 2 s warning and the shot
            // launched from (0,500,0), at 0.3 s the warning shows, the collider is still off and x
            // has not moved. At 0.6 s the warning is gone, the collider is on and a camera shake
            // sequence exists.
            hazard.Init(1000f, -1000f, 1f, true, GameEnums.eLane.TOP);
            Assert.False(hazardCollider.enabled || warning.activeSelf);
            hazard.SetIncidentWarningDuration(2f);
            hazard.LaunchProjectile(new Vector3(0f, 500f, 0f));
            float x = hazard.transform.position.x;
            Engine.Tick(0.3f);
            Assert.True(warning.activeSelf && !hazardCollider.enabled && hazard.transform.position.x == x);
            Engine.Tick(0.3f);
            Assert.True(!warning.activeSelf && hazardCollider.enabled);
            Assert.NotNull(Get<Sequence>(MiniGameCameraHandler.Instance, "m_ShakeSequence"));
            // From then on it moves left at m_BaseSpeed: 100 units/s over 0.5 s gives x - 50.
            x = hazard.transform.position.x;
            Engine.Tick(0.5f);
            Assert.Equal(x - 50f, hazard.transform.position.x, 2);
        }
    }
}
