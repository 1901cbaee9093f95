/*
 * Covers evacuate-city gameplay end to end: a full run of Program.Main judged by its console log,
 * mission JSON loading, civilian saves and the hand-over to the next bot, the choice of sequences
 * by tracked difficulty, the intro panels, taps for jumps and lane changes, incident scrolling and
 * hits, impact effects, the sequence pools and the bot shadow. Most tests build a GRIFFIN_ROCK
 * scene through Level and advance it frame by frame at 60 fps. The constructor clears tweens and
 * difficulty progression and installs a tracker the tests can read, so no state carries over
 * between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameplayTests : EngineTest
    {
        /// <summary>
        /// One frame at 60 fps, the step used for every tick here.
        /// </summary>
        private const float F = 1f / 60f;

        /// <summary>
        /// Records each hit's analytics label before the normal hit handling, so tests can count
        /// the hits that registered.
        /// </summary>
        private class HitRecorder : Character
        {
            public readonly List<string> Labels = new List<string>();

            public override void OnObstacleHitted(string obstacleName, string analyticsLabel)
            {
                Labels.Add(analyticsLabel);
                base.OnObstacleHitted(obstacleName, analyticsLabel);
            }
        }

        /// <summary>
        /// Installed as ProgressionTracker's static tracker by the constructor; read back at 337.
        /// </summary>
        private readonly LevelAttemptTracker m_Attempts = new LevelAttemptTracker();

        public GameplayTests()
        {
            // DOTween's tweens live in static state, so ones started by an earlier test are killed
            // before this one builds its scene.
            DOTween.KillAll();
            ProgressionTracker.ResetLevelDifficultyProgression();
            SetStatic(typeof(ProgressionTracker), "m_LevelAttemptTracker", m_Attempts);
        }

        /// <summary>
        /// Sets GRIFFIN_ROCK mission 0 evacuation as the level data before building, because the
        /// scene reads it; the bots run in the order given, the first one first.
        /// </summary>
        private static GamePlayContextEvacuateCity Level(params Character[] characters)
        {
            Program.RegisterPrefabs();
            DisasterManager.Instance.CurrentLevelData = new CurrentLevelData(GameEnums.eLevel.GRIFFIN_ROCK, 0, GameEnums.eGameType.EVACUATE_CITY,
                new List<GameEnums.eCharacters>(), new List<GameEnums.ePlayStateType>());
            return Program.BuildScene(new List<Character>(characters));
        }

        private static Character Bot(GameEnums.eCharacters id)
        {
            return Program.BuildCharacter<Character>(id);
        }

        /// <summary>
        /// Ticks at most 3600 frames (60 s at F), stopping as soon as the condition holds; the
        /// final assert fails the test if it never did.
        /// </summary>
        private static void RunUntil(Func<bool> done)
        {
            for (int i = 0; i < 60 * 60 && !done(); i++) Engine.Tick(F);
            Assert.True(done());
        }

        /// <summary>A tap on the start's HUD, whose camera shows screen pixel = world position + (960, 540).</summary>
        private static void Tap(float worldX, float worldY)
        {
            // Began and Ended each get their own tick, so one tap takes two frames.
            foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended })
            {
                Engine.Touch(1, new Vector2(worldX + 960f, worldY + 540f), phase);
                Engine.Tick(F);
            }
        }

        /// <summary>
        /// The tap at (-800, -400) changes lane; the tap at (800, -400) used in the tests below
        /// makes the bot jump.
        /// </summary>
        private static void TapLane() { Tap(-800f, -400f); }

        /// <summary>
        /// Captures everything written to Console.Out while the action runs; the finally restores
        /// the real writer even if an assert inside throws.
        /// </summary>
        private static string Logged(Action play)
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                play();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>
        /// A civilian with no parent at the origin, placed on the given unit so a save can be
        /// reported for it.
        /// </summary>
        private static CivilianContext Civilian(UnitData unitData)
        {
            var civilian = new GameObject("Civilian").AddComponent<CivilianContext>();
            civilian.Place(unitData, null, Vector3.zero);
            return civilian;
        }

        [Fact]
        public void TheStartPlaysTheLevelToItsEnd()
        {
            string log = Logged(() => Assert.Equal(0, Program.Main()));
            int at = 0;
            // Each search starts where the previous line was found, so these lines must appear in
            // this order, though not next to each other.
            foreach (string line in new[] { "state: INTRO", "character: CHASE", "state: PLAY", "civilians saved: 1", "civilians saved: 2",
                "character: HEATWAVE", "lives left: 5", "character: BOULDER", "state: OUTRO", "civilians saved: 3", "level complete" })
            {
                at = log.IndexOf(line, at, StringComparison.Ordinal);
                Assert.True(at >= 0, line);
            }
            Assert.DoesNotContain("Error", log);
            // The HUD line must directly follow "lives left: 5", after a bracketed time stamp made
            // of digits, spaces and dots, ending in "s".
            Assert.Matches(@"lives left: 5\r?\n\[[ \d.]+s\] lives on the HUD: 5", log);
        }

        [Fact]
        public void MissionLoaderReadsSequencesInFileOrder()
        {
            // One unit's JSON. The energon ids "x" and "X" load as empty strings, and the obstacle
            // height "x" loads as NONE (asserted at 274 to 276).
            Func<string, string, string, string> unit = (energon, obstacle, civilian) =>
                "{\"m_TopEnergonPatternId\":\"" + energon + "\",\"m_BottomEnergonPatternId\":\"X\",\"m_TopObstacleHeight\":\"" + obstacle +
                "\",\"m_BottomObstacleHeight\":\"x\",\"m_TopCivilianHeight\":\"x\",\"m_BottomCivilianHeight\":\"" + civilian +
                "\",\"m_TopHeartHeight\":\"HIGH\",\"m_BottomHeartHeight\":\"x\"}";
            // Two sequences: the first takes the given difficulty and holds two units, the second
            // is EASY with no units.
            Func<string, string> json = difficulty => "{\"m_SequenceData\":[{\"m_Difficulty\":\"" + difficulty + "\",\"m_Name\":\"First\",\"m_UnitDatas\":[" +
                unit("E_LINE", "LOW", "x") + "," + unit("x", "x", "HIGH") + "]},{\"m_Difficulty\":\"EASY\",\"m_Name\":\"Second\",\"m_UnitDatas\":[]}]}";

            EvacuateCityMission mission = MissionLoader.LoadMission<EvacuateCityMission>(json("HARD"));

            Assert.Equal(2, mission.SequenceDatas.Count);
            SequenceData first = mission.SequenceDatas[0];
            Assert.Equal(GameEnums.eDifficulty.HARD, first.Difficulty);
            Assert.Equal("First", first.Name);
            Assert.Equal("Second", mission.SequenceDatas[1].Name);
            Assert.Equal("E_LINE", first.UnitDatas[0].TopEnergonPatternId);
            Assert.Equal(GameEnums.eObstacleHeight.LOW, first.UnitDatas[0].TopObstacleHeight);
            Assert.Equal(GameEnums.eHeartHeight.HIGH, first.UnitDatas[0].TopHeartHeight);
            Assert.Equal(string.Empty, first.UnitDatas[0].BottomEnergonPatternId);
            Assert.Equal(string.Empty, first.UnitDatas[1].TopEnergonPatternId);
            Assert.Equal(GameEnums.eObstacleHeight.NONE, first.UnitDatas[1].TopObstacleHeight);
            Assert.Equal(GameEnums.eCivilianHeight.HIGH, first.UnitDatas[1].BottomCivilianHeight);
            // Each loaded unit links back to the sequence that holds it.
            Assert.Same(first, first.UnitDatas[1].SequenceData);
            // Only the first sequence, whose second unit has a civilian, is listed as a civilian
            // sequence.
            Assert.Equal(new[] { first }, Get<List<SequenceData>>(mission, "m_CivilianSequences"));

            // An unknown difficulty name makes the load throw ArgumentException.
            Assert.Throws<ArgumentException>(() => MissionLoader.LoadMission<EvacuateCityMission>(json("HARDEST")));
        }

        [Fact]
        public void CivilianSavesCountInPlayAndBringTheNextCharacter()
        {
            GamePlayContextEvacuateCity context = Level(Bot(GameEnums.eCharacters.CHASE), Bot(GameEnums.eCharacters.BOULDER));
            Engine.Tick(F);
            var mission = (EvacuateCityMission)context.ActiveMission;
            // live is the mission's own list, which saves shrink; the copy keeps the original
            // order so the indices used below stay valid.
            List<SequenceData> live = Get<List<SequenceData>>(mission, "m_CivilianSequences");
            List<SequenceData> civilianSequences = new List<SequenceData>(live);
            Func<int, CivilianContext> civilian = i => Civilian(civilianSequences[i].UnitDatas.Find(u => u.ContainsCivilian));

            // A save reported before PLAY isn't counted.
            context.OnCivilianSaved(civilian(0));
            Assert.Equal(0, context.CivilianSavedCount);

            RunUntil(() => context.CurrentState.StateId == eGamePlayStateID.PLAY);
            context.OnCivilianSaved(civilian(0));
            Assert.Equal(1, context.CivilianSavedCount);
            // A counted save removes that civilian's sequence from the live list.
            Assert.DoesNotContain(civilianSequences[0], live);
            Assert.Equal("CIV_CHASE_RANDOM", VOController.CurrentVoiceOverId);
            // The special-event flag is set after the first save and cleared again after the
            // second.
            Assert.True(Get<bool>(context, "m_IsSpecialEventAutorized"));

            context.OnCivilianSaved(civilian(1));
            Assert.Equal(2, context.CivilianSavedCount);
            Assert.False(Get<bool>(context, "m_IsSpecialEventAutorized"));

            // The third save's line is the saving bot's.
            Engine.Tick(F);
            // The third save switches to BOULDER, restarts the count at 0, refills the live list
            // in its first order and sets the flag again.
            context.OnCivilianSaved(civilian(2));
            Assert.Equal("CIV_CHASE_RANDOM", VOController.CurrentVoiceOverId);
            Assert.Equal(GameEnums.eCharacters.BOULDER, context.CurrentCharacter.CharacterId);
            Assert.Equal(0, context.CivilianSavedCount);
            Assert.Equal(civilianSequences, live);
            Assert.True(Get<bool>(context, "m_IsSpecialEventAutorized"));

            Engine.Tick(F);
            // BOULDER's first save gets the alternate line; its second gets no voiceover at all.
            context.OnCivilianSaved(civilian(0));
            Assert.Equal("CIV_BOULDER_ALT", VOController.CurrentVoiceOverId);
            Engine.Tick(F);
            context.OnCivilianSaved(civilian(1));
            Assert.Null(VOController.CurrentVoiceOverId);

            // BOULDER is the last bot, so its third save moves the context to OUTRO.
            context.OnCivilianSaved(civilian(2));
            Assert.Equal(eGamePlayStateID.OUTRO, context.CurrentState.StateId);
        }

        [Fact]
        public void TheLevelDrawsTheSequencesOfItsTrackedDifficulty()
        {
            Level(Bot(GameEnums.eCharacters.CHASE));
            // Switched to mission 1 after the build but before the first tick, so the mission
            // loaded on that tick is mission 1's.
            DisasterManager.Instance.CurrentLevelData = new CurrentLevelData(GameEnums.eLevel.GRIFFIN_ROCK, 1, GameEnums.eGameType.EVACUATE_CITY,
                new List<GameEnums.eCharacters>(), new List<GameEnums.ePlayStateType>());
            Engine.Tick(F);
            List<SequenceData> sequences = GamePlayContext.Instance.ActiveMission.SequenceDatas;
            Assert.Equal(new[] { "TopRescue", "BottomRescue" }, sequences.ConvertAll(sequence => sequence.Name));
            // That load counted as attempt 1 of mission 1.
            Assert.Equal(new[] { 1, 1 }, new[] { m_Attempts.Mission, m_Attempts.AttemptCount });

            // Mission 0 is VERY_EASY, which no sequence is: the mission keeps them all.
            Engine.Reset();
            Level(Bot(GameEnums.eCharacters.CHASE));
            Engine.Tick(F);
            Assert.Equal(5, GamePlayContext.Instance.ActiveMission.SequenceDatas.Count);
        }

        [Fact]
        public void EvacuationIntroShowsThreePanelsThenRunsTheBaseIntro()
        {
            GamePlayContextEvacuateCity context = Level(Bot(GameEnums.eCharacters.CHASE));
            Engine.Tick(F);
            // The panel list is copied because the controller empties its own list as panels
            // finish (waited on at 369).
            var intro = Get<GamePlayIntroStateEvacuateCity>(context, "m_IntroState");
            List<Unit> units = Get<List<IntroUnitData>>(intro, "m_IntroUnitDatas").ConvertAll(data => data.Unit);
            List<GameObject> panels = new List<GameObject>(Get<List<GameObject>>(context.IntroPanelController, "m_Panels"));

            Assert.Equal(0f, SpeedController.Instance.SpeedMultiplier);
            Assert.Equal("INTRO_EVACUATE", VOController.CurrentVoiceOverId);
            Assert.Equal(3, units.Count);
            // Units sit 3000 apart in y, starting at 3000; panel i sits 200 above unit i, at its
            // top civilian's x.
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(3000f * (i + 1), units[i].transform.position.y);
                Assert.Equal(new Vector3(units[i].TopCivilian.transform.position.x, 3000f * (i + 1) + 200f, 0f), panels[i].transform.position);
            }
            // Only the first panel shows at first, and the bot stays hidden until the panels are
            // done.
            Assert.True(panels[0].activeSelf);
            Assert.False(panels[1].activeSelf);
            Assert.False(context.CurrentCharacter.gameObject.activeSelf);
            // The city backdrop is the first child of the far-city object.
            var city = UnityEngine.Object.FindObjectOfType<FarCityController>().transform.GetChild(0).GetComponent<BackgroundMovingObject>();
            float cityX = city.transform.position.x;

            RunUntil(() => Get<List<GameObject>>(context.IntroPanelController, "m_Panels").Count == 0);
            // The backdrop moves at the level's multiplier: still while the intro stops the run.
            Assert.Equal(cityX, city.transform.position.x);
            // Once the panels are done, their units are free again, the intro's list is empty and
            // the bot is shown, but the state is still INTRO.
            Assert.All(units, unit => Assert.True(unit.IsAvailable));
            Assert.Empty(Get<List<IntroUnitData>>(intro, "m_IntroUnitDatas"));
            Assert.True(context.CurrentCharacter.gameObject.activeSelf);
            Assert.Equal(eGamePlayStateID.INTRO, context.CurrentState.StateId);
            RunUntil(() => context.CurrentState.StateId == eGamePlayStateID.PLAY);
            // Half a second of play, well into the speed ramp.
            Engine.Run(30, F);
            // Then it speeds up with the run, a frame behind.
            Assert.InRange(city.SpeedMultiplier, 0.1f, 0.9f);
        }

        [Fact]
        public void TapsDoNothingBeforePlayAndLaneChangesEndOnTheLane()
        {
            Character chase = Bot(GameEnums.eCharacters.CHASE), boulder = Bot(GameEnums.eCharacters.BOULDER);
            GamePlayContextEvacuateCity context = Level(chase, boulder);
            Lane top = context.GetLane(GameEnums.eLane.TOP), bottom = context.GetLane(GameEnums.eLane.BOTTOM);

            // The controls show when play begins; a tap in the intro does nothing.
            Engine.Tick(F);
            // A lane tap during the intro must log no error and has no effect; the controls are
            // still hidden.
            Assert.DoesNotContain("Error", Logged(TapLane));
            Assert.False(GameUI.Instance.TouchController.gameObject.activeInHierarchy);
            RunUntil(() => context.CurrentState.StateId == eGamePlayStateID.PLAY);
            Assert.True(GameUI.Instance.TouchController.gameObject.activeInHierarchy);

            // A lane tap during a jump: the bot lands where it took off, on its lane.
            Tap(800f, -400f);
            TapLane();
            // After one second both the next and the current lane are still the top one and the
            // bot is back at y 0, so the lane change was not applied.
            Engine.Run(60, F);
            Assert.Same(top, chase.NextLane);
            Assert.Same(top, chase.CurrentLane);
            Assert.Equal(0f, chase.transform.position.y);

            // A lane tap while the next bot runs in: it arrives on the lane it moved to.
            context.ProgressToNextCharacter(null);
            Engine.Tick(F);
            TapLane();
            Engine.Run(60, F);
            Assert.Same(bottom, boulder.CurrentLane);
            // BOULDER ends on the bottom lane at that lane's anchor (x -500, y -310).
            Assert.Equal(new Vector3(-500f, -310f, 0f), boulder.transform.position);
        }

        [Fact]
        public void AJumpAndTheOutroMoveOneAxisSoTheBotEndsOnItsLane()
        {
            Character chase = Bot(GameEnums.eCharacters.CHASE), heatwave = Bot(GameEnums.eCharacters.HEATWAVE);
            GamePlayContextEvacuateCity context = Level(chase, heatwave);
            Engine.Tick(F);
            RunUntil(() => context.CurrentState.StateId == eGamePlayStateID.PLAY);

            // A jump tapped 0.6 s into the next bot's run-in.
            context.ProgressToNextCharacter(null);
            // 0.6 s into HEATWAVE's run-in, then a jump; one second later it rests on the top lane
            // anchor.
            Engine.Run(36, F);
            Tap(800f, -400f);
            Engine.Run(60, F);
            Assert.Equal(new Vector3(-500f, 0f, 0f), heatwave.transform.position);

            // The last save comes mid-jump: the jump lands on the lane as the bot runs in.
            Tap(800f, -400f);
            // The same civilian unit saved three times is enough for the third save to start the
            // outro.
            UnitData saved = Get<List<SequenceData>>(context.ActiveMission, "m_CivilianSequences")[0].UnitDatas.Find(u => u.ContainsCivilian);
            for (int i = 0; i < 3; i++) context.OnCivilianSaved(Civilian(saved));
            Assert.Equal(eGamePlayStateID.OUTRO, context.CurrentState.StateId);
            // While the outro takes the bot off, the jump it was in still lands, so the bot leaves
            // at y 0 and ends at x 1400.
            RunUntil(() => !heatwave.gameObject.activeSelf);
            Assert.Equal(new Vector3(1400f, 0f, 0f), heatwave.transform.position);
        }

        [Fact]
        public void AHitShowsOnTheHudAndTheLaneMovedToCanHitAtOnce()
        {
            Character chase = Bot(GameEnums.eCharacters.CHASE);
            GamePlayContextEvacuateCity context = Level(chase);
            Engine.Tick(F);
            RunUntil(() => context.CurrentState.StateId == eGamePlayStateID.PLAY);
            // Takes the first incident of the next free LOW obstacle set on a lane and starts it.
            Func<GameEnums.eLane, Incident> send = lane =>
            {
                Incident incident = SequencePoolController.Instance.GetNextAvailableObstacles(lane, GameEnums.eObstacleHeight.LOW).Incidents[0];
                incident.Init(1244f, -1244f, 1f, true, lane);
                return incident;
            };

            // Placing the top incident on the bot produces the hit in the next frame.
            send(GameEnums.eLane.TOP).transform.position = chase.transform.position;
            Engine.Tick(F);
            // After the hit, the bot's lives and the HUD's last shown count agree at 5.
            Assert.Equal(5, chase.LivesLeft);
            Assert.Equal(5, GameUI.Instance.GetComponentInChildren<LifeUIPanel>().LastLifeCount);

            // Right after the lane tap, an incident sent on the bottom lane already has its
            // collider on.
            TapLane();
            Assert.True(Get<Collider2D>(send(GameEnums.eLane.BOTTOM), "m_Collider").enabled);
        }

        [Fact]
        public void IncidentScrollsOnItsLaneAndHitsOnlyThere()
        {
            var hero = Program.BuildCharacter<HitRecorder>(GameEnums.eCharacters.CHASE);
            GamePlayContextEvacuateCity context = Level(hero, Bot(GameEnums.eCharacters.HEATWAVE));
            Engine.Tick(F);
            // The hero is shown and put on the top lane at its anchor by hand, without waiting for
            // the intro.
            hero.gameObject.SetActive(true);
            hero.PlaceOnLane(context.GetLane(GameEnums.eLane.TOP));
            hero.transform.position = new Vector3(-500f, 0f, 0f);
            Func<GameEnums.eLane, Incident> spawn = lane =>
            {
                Incident incident = SequencePoolController.Instance.GetNextAvailableObstacles(lane, GameEnums.eObstacleHeight.LOW).Incidents[0];
                // At 600 units per second one F frame moves the incident 10, so x goes from 1294
                // to 1284 (checked at 482).
                incident.BaseSpeed = 600f;
                incident.Init(1244f, -1244f, 1f, true, lane);
                return incident;
            };
            Action<Incident> onHero = incident => incident.transform.position = hero.transform.position;

            Incident top = spawn(GameEnums.eLane.TOP);
            // The incident is parented to its lane's transform and starts at x 1294, z -5.
            Assert.Same(context.GetLane(GameEnums.eLane.TOP).transform, top.transform.parent);
            Assert.Equal(new Vector3(1294f, 0f, -5f), top.transform.position);
            Engine.Tick(F);
            Assert.Equal(1284f, top.transform.position.x, 3);

            Incident bottom = spawn(GameEnums.eLane.BOTTOM);
            // Both incidents overlap the hero on the top lane; only the top one registers a hit.
            onHero(top);
            onHero(bottom);
            Engine.Tick(F);
            Assert.Equal(new[] { "GRIFFIN_ROCK_Bot_1_on_2" }, hero.Labels);
            Assert.Equal(5, hero.LivesLeft);
            // The hit disables the top incident's collider; the bottom incident is left intact.
            Assert.False(Get<Collider2D>(top, "m_Collider").enabled);
            Assert.False(Get<bool>(bottom, "m_IsDestroyed"));

            // A second hit straight after the first adds no label (Labels still holds one at 502)
            // and costs no life.
            Incident again = spawn(GameEnums.eLane.TOP);
            onHero(again);
            Engine.Tick(F);
            Assert.Equal(5, hero.LivesLeft);
            Engine.Run(100, F);
            // After 100 frames, a bot in the TRANSFORMING sub-state is still not hit.
            hero.CurrentState.SetSubState(eCharacterSubStateId.TRANSFORMING);
            Incident transforming = spawn(GameEnums.eLane.TOP);
            onHero(transforming);
            Engine.Tick(F);
            Assert.Single(hero.Labels);

            // A collider tagged "Projectile" destroys the incident and shows only the objects
            // meant for impacts on anything but the bot.
            var projectile = new GameObject("Projectile") { tag = "Projectile" };
            projectile.AddComponent<BoxCollider2D>().size = new Vector2(50f, 50f);
            Incident shot = spawn(GameEnums.eLane.TOP);
            GameObject onBot = new GameObject("OnBot"), onOther = new GameObject("OnOther");
            onBot.SetActive(false);
            onOther.SetActive(false);
            Get<List<GameObject>>(shot, "m_ObjectsToShowOnImpactOnCharacter").Add(onBot);
            Get<List<GameObject>>(shot, "m_ObjectsToShowOnImpactOnOtherThanCharacter").Add(onOther);
            projectile.transform.position = shot.transform.position;
            Engine.Tick(F);
            Assert.True(Get<bool>(shot, "m_IsDestroyed") && onOther.activeSelf && !onBot.activeSelf);
            // Retagged "Trigger", the same collider counts as a hit on the bot (a second label)
            // and leaves the incident intact.
            projectile.tag = "Trigger";
            Incident triggered = spawn(GameEnums.eLane.TOP);
            projectile.transform.position = triggered.transform.position;
            Engine.Tick(F);
            Assert.Equal(2, hero.Labels.Count);
            Assert.False(Get<bool>(triggered, "m_IsDestroyed"));

            // The collider is off while the bot is on the other lane and on again when the bot
            // returns.
            triggered.OnCharacterChangedLane(GameEnums.eLane.BOTTOM);
            Assert.False(Get<Collider2D>(triggered, "m_Collider").enabled);
            triggered.OnCharacterChangedLane(GameEnums.eLane.TOP);
            Assert.True(Get<Collider2D>(triggered, "m_Collider").enabled);

            Transform collection = Get<Transform>(triggered, "m_InitialParent");
            triggered.BaseSpeed = 0f;
            // Stopped and placed well past the left edge, the incident is parked at x 9999 on the
            // next tick, hidden, marked available and put back under its first parent.
            triggered.transform.position = new Vector3(-2000f, 0f, 0f);
            Engine.Tick(F);
            Assert.Equal(9999f, triggered.transform.position.x);
            Assert.False(triggered.gameObject.activeSelf);
            Assert.True(triggered.IsAvailable);
            Assert.Same(collection, triggered.transform.parent);

            Incident pair = SequencePoolController.Instance.GetNextAvailableObstacles(GameEnums.eLane.TOP, GameEnums.eObstacleHeight.LOW).Incidents[0];
            pair.SyncedIncident = SequencePoolController.Instance.GetNextAvailableObstacles(GameEnums.eLane.BOTTOM, GameEnums.eObstacleHeight.LOW).Incidents[0];
            // Starting the pair on the bottom lane puts the synced incident on the top lane at the
            // same x.
            pair.Init(1244f, -1244f, 1f, true, GameEnums.eLane.BOTTOM);
            Assert.Equal(GameEnums.eLane.TOP, pair.SyncedIncident.LaneType);
            Assert.Equal(pair.transform.position.x, pair.SyncedIncident.transform.position.x);
        }

        [Fact]
        public void ImpactFlashesExplodesAndResets()
        {
            var go = new GameObject("Impact");
            // The impact is assembled on an inactive object and only activated once all of its
            // fields are set.
            go.SetActive(false);
            var flash = new GameObject("Flash").AddComponent<MeshRenderer>();
            var explosion = new GameObject("Explosion").AddComponent<LandanoAnimatedSprite>();
            Set(explosion, "m_Clips", new List<LandanoAnimatedSprite.Clip>() { new LandanoAnimatedSprite.Clip() { m_Name = "Explosion", m_Duration = 0.5f } });
            var particles = new GameObject("Particles").AddComponent<ParticleSystem>();
            var clips = new List<AudioClip>() { AudioClip.Create("Boom", 1f), AudioClip.Create("Bang", 1f) };
            var impact = go.AddComponent<Impact>();
            Set(impact, "m_Flash", flash);
            Set(impact, "m_ExplosionSpriteAnimation", explosion);
            Set(impact, "m_ImpactParticles", new List<ParticleSystem>() { particles });
            Set(impact, "m_ImpactSFXs", clips);
            go.SetActive(true);

            impact.Play();
            Assert.True(flash.enabled);
            Assert.True(explosion.gameObject.activeSelf && Get<bool>(explosion, "m_IsPlaying"));
            Assert.True(particles.isPlaying);
            // Exactly one clip plays, picked from the two given.
            Assert.Contains(Assert.Single(Get<List<AudioClip>>(AudioManager.Instance, "m_PlayingClips")), clips);

            // After 20 frames the flash is scaled to 8 and still fully opaque; by 33 frames the
            // 0.5 s explosion clip is over and hidden.
            Engine.Run(20, F);
            Assert.Equal(new Vector3(8f, 8f, 1f), flash.transform.localScale);
            Assert.Equal(1f, flash.material.color.a);
            Engine.Run(13, F);
            Assert.False(explosion.gameObject.activeSelf);
            // By 53 frames the flash has faded to 0 alpha and been disabled.
            Engine.Run(20, F);
            Assert.Equal(0f, flash.material.color.a);
            Assert.False(flash.enabled);

            // Init restores scale 1 and full alpha and stops the particles, ready for the next
            // Play.
            impact.Init();
            Assert.Equal(Vector3.one, flash.transform.localScale);
            Assert.Equal(1f, flash.material.color.a);
            Assert.False(particles.isPlaying);
        }

        [Fact]
        public void SequencePoolsHandOutWhatTheLevelNeeds()
        {
            Level(Bot(GameEnums.eCharacters.CHASE));
            // The pools are set up again with every sequence in the level's data file, so every
            // kind of piece those sequences use is pooled.
            var mission = MissionLoader.LoadMission<EvacuateCityMission>(Resources.Load<TextAsset>("Data/SequenceData/EvacuateCityMission").text);
            SequencePoolController pools = SequencePoolController.Instance;
            pools.Init(mission.SequenceDatas.ToArray());

            Unit unit = pools.GetNextAvailableUnit();
            // A unit that has been started is not handed out again.
            unit.Init(null);
            Assert.NotSame(unit, pools.GetNextAvailableUnit());

            Assert.Equal(GameEnums.eObstacleHeight.HIGH, pools.GetNextAvailableObstacles(GameEnums.eLane.BOTTOM, GameEnums.eObstacleHeight.HIGH).Height);
            // There are no obstacles of height NONE, so none are returned.
            Assert.Null(pools.GetNextAvailableObstacles(GameEnums.eLane.TOP, GameEnums.eObstacleHeight.NONE));

            // Energon patterns are found by id; an id with no pool gives null.
            Assert.StartsWith("E_ARC_LOW_CIV_GRIFFIN_ROCK", pools.GetNextAvailableEnergonPattern("E_ARC_LOW_CIV").name);
            Assert.True(pools.GetNextAvailableEnergonPattern("E_LINE").gameObject.activeSelf);
            Assert.Null(pools.GetNextAvailableEnergonPattern("E_UNKNOWN"));

            var civilians = new HashSet<CivilianContext>();
            // Four distinct civilians can be taken, then none is left.
            for (int i = 0; i < 4; i++) civilians.Add(pools.GetNextAvailableCivilian());
            Assert.Equal(4, civilians.Count);
            Assert.Null(pools.GetNextAvailableCivilian());

            // With 15 buildings placed, one more is still available and the list holds 16.
            for (int i = 0; i < 15; i++) pools.GetNextAvailableBuilding().PlaceOn(null);
            Assert.True(pools.GetNextAvailableBuilding().IsAvailable);
            Assert.Equal(16, Get<List<Building>>(pools, "m_Buildings").Count);

            Assert.StartsWith("Heart", pools.GetNextAvailableHeart().name);
            Assert.StartsWith("Triple_Heart", pools.GetNextAvailableHeartPattern().name);
        }

        [Fact]
        public void BotShadowFollowsTheCharactersShadowAnchor()
        {
            GamePlayContextEvacuateCity context = Level(Bot(GameEnums.eCharacters.CHASE));
            Character hero = context.CurrentCharacter;
            // Children with these names are the ones picked up as the vehicle and double-jump
            // anchors.
            new GameObject("Truck_body").transform.SetParent(hero.transform, false);
            new GameObject("DoubleJumpAnchor_child").transform.SetParent(hero.transform, false);
            Engine.Tick(F);
            hero.gameObject.SetActive(true);
            CharacterAnchors anchors = hero.CharacterAnchors;
            Assert.Equal("Bot_BTopLeg", anchors.BotShadowAnchor.name);
            Assert.Equal("Truck_body", anchors.VehicleShadowAnchor.name);
            Assert.Null(anchors.SpecialShadowAnchor);
            Assert.Same(anchors.DoubleJumpAnchor, anchors.SpecialPowerAnchor);

            Transform shadow = UnityEngine.Object.FindObjectOfType<BotShadowController>().transform;
            // Moves the hero to (-500, y), ticks once and checks the shadow's position and uniform
            // scale.
            Action<float, Vector3, float> at = (y, position, scale) =>
            {
                hero.transform.position = new Vector3(-500f, y, 0f);
                Engine.Tick(F);
                Assert.Equal(position, shadow.position);
                Assert.Equal(Vector3.one * scale, shadow.localScale);
            };
            // The shadow stays at z 46. It follows the hero down to y -155 (scale 1.75) and y
            // -1100 (scale 0), stays at y 0 when the hero is at 300 (scale 0.5), and has scale 1
            // at y 0.
            at(0f, new Vector3(-500f, 0f, 46f), 1f);
            at(-155f, new Vector3(-500f, -155f, 46f), 1.75f);
            at(300f, new Vector3(-500f, 0f, 46f), 0.5f);
            at(-1100f, new Vector3(-500f, -1100f, 46f), 0f);
            Assert.Same(shadow.GetComponent<BotShadowController>(), hero.BotShadowController);
        }
    }
}
