/*
 * Builds a small tutorial (FTUX) scene by hand (prefabs, HUD panels, menu states, two lanes, one
 * bot and a transition controller) and drives it with 0.1 s engine ticks through intro, play and
 * outro. Each phase is checked through its visible effects: telemetry, animator triggers, which
 * views are active, voiceover, camera size, line scroll position and the saved completion flag.
 * Make receives alternating field names and values, and every object the later asserts read is
 * kept in a local.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FtuxTests : PieceTest
    {
        [Fact]
        public void TheTutorialTransitionsInPlaysAndLeavesThroughTheMenu()
        {
            Program.RegisterPrefabs();
            // Game type FTUX on GRIFFIN_ROCK mission 0, with empty character and play-state lists,
            // set before any piece of the scene is made.
            DisasterManager.Instance.CurrentLevelData = new CurrentLevelData(GameEnums.eLevel.GRIFFIN_ROCK, 0, GameEnums.eGameType.FTUX,
                new List<GameEnums.eCharacters>(), new List<GameEnums.ePlayStateType>());
            // The clear voiceover has a 1 s delay and is registered under the path the outro
            // loads; the check at 139 relies on it.
            var clear = ScriptableObject.CreateInstance<TelraTia.Voiceovers.VoiceoverResources.Voiceover>();
            clear.DelayDuration = 1f;
            Resources.Register("Voiceovers/FTUX_CLEAR", clear);
            // 1024×768 is the 4:3 screen the outro comment refers to; the zoom it gives is
            // asserted as 700 at 141.
            Screen.width = 1024;
            Screen.height = 768;
            New<MiniGameCameraHandler>();
            New<SequencePoolController>();
            var sequences = New<SequenceController>();
            // The multiplier starts at 0 so the check at 128 can show that play ramps it.
            var speed = Make<SpeedController>("m_SpeedMultiplier", 0f);

            var life = Make<LifeUIPanel>("m_PanelType", GameEnums.eGameUIPanel.LIFE_PANEL, "m_AddHeartParticle", New<ParticleSystem>());
            var mission = Make<GameUIPanel>("m_PanelType", GameEnums.eGameUIPanel.MISSION_PANEL);
            var robotUI = new GameObject("RobotUI");
            var touch = New<InGameUIController>();
            // These start hidden so the assertion at 125 proves that play shows them.
            foreach (Component hidden in new Component[] { life, mission, robotUI.transform, touch }) hidden.gameObject.SetActive(false);
            Make<GameUI>("m_Panels", List<GameUIPanel>(life, mission), "m_LifePanel", life, "m_RobotUI", robotUI, "m_TouchController", touch);

            GameObject tutorialView = new GameObject("TutorialView"), mainMenuView = new GameObject("MainMenuView");
            // Hidden so the assertion at 146 proves that leaving the tutorial menu state activates
            // it.
            mainMenuView.SetActive(false);
            // The tutorial menu state hands over to a MenuState on the main menu view, and
            // MainMenuContext starts from the tutorial state.
            var ftuxMenu = Make<FTUXDisasterMenuState>("m_View", tutorialView, "m_NextState", Make<MenuState>("m_View", mainMenuView));
            var settings = Make<SettingPanel>("m_Panel", new GameObject("Panel"), "m_SettingsButton", new GameObject("Button"));
            Make<MainMenuContext>("m_SettingPanel", settings, "m_FirstState", ftuxMenu);

            Character bot = Program.BuildCharacter<Character>(GameEnums.eCharacters.CHASE);
            var lanes = new List<Lane>();
            // The top lane is at y 0 and the bottom lane at y -310, with both character anchors at
            // x -500.
            foreach (float y in new[] { 0f, -310f })
            {
                var anchor = New<Transform>();
                anchor.position = new Vector3(-500f, y, 0f);
                lanes.Add(Make<Lane>("m_LaneType", y == 0f ? GameEnums.eLane.TOP : GameEnums.eLane.BOTTOM, "m_CharacterAnchor", anchor));
            }
            // One civilian to save, so the single save at 135 ends play.
            var context = Make<GamePlayContextFtux>("CIVILIAN_TO_SAVE_COUNT", 1, "m_TopLane", lanes[0], "m_BottomLane", lanes[1], "m_Characters", List(bot),
                "m_IntroState", New<FtuxIntroState>(), "m_PlayState", New<FtuxPlayState>(), "m_OutroState", Make<FtuxOutroState>("m_PortalAnchor", New<Transform>()));
            var line = New<Transform>();
            // The line starts 1500 up; the intro scrolls it to 0 (checked at 120) and the outro
            // returns it to 1500 (144).
            line.localPosition = new Vector3(0f, 1500f, 0f);
            var room = new GameObject("Room");
            var animator = New<Animator>();
            var transition = Make<FtuxTransitionController>("m_Animator", animator, "m_BackgroundRoomObject", room,
                "m_LineScroller", Make<FtuxVerticalLineScroller>("m_Lines", List(line)));
            // The context finds this controller on its own; the test only asserts they are the
            // same object.
            Assert.Same(transition, context.FTUXTransitionController);

            // The intro waits for the transition in before bringing the bot in.
            Engine.Tick(0.1f);
            Assert.Contains("Tutorial_Started", Telemetry.Events);
            Assert.Equal(new[] { "TransitionIn" }, animator.Triggers);
            // At 1.4 s of ticks the bot is still hidden; by 1.7 s the line has reached 0 and the
            // bot is shown.
            Engine.Run(13, 0.1f);
            Assert.False(bot.gameObject.activeSelf);
            Engine.Run(3, 0.1f);
            Assert.True(line.localPosition.y == 0f && bot.gameObject.activeSelf);

            // Play ramps the bot speed over 10 s, shows the robot UI, panels and touch controller, and plays the sequences.
            Engine.Run(12, 0.1f);
            // 2.9 s in, the context has reached PLAY.
            Assert.Equal(eGamePlayStateID.PLAY, context.CurrentState.StateId);
            Assert.True(robotUI.activeSelf && life.gameObject.activeSelf && mission.gameObject.activeSelf && touch.gameObject.activeSelf);
            Assert.True(Get<bool>(sequences, "m_IsPlayingSequences") && !room.activeSelf);
            // After 5 more seconds of a 10 s ramp, the multiplier must lie strictly between its
            // start and end.
            Engine.Run(50, 0.1f);
            Assert.InRange(speed.SpeedMultiplier, 0.1f, 0.9f);

            // The outro: the normal zoom (4:3 but FTUX not yet completed), the clear line, the
            // transition out, then the menu leaves the tutorial.
            var civilian = New<CivilianContext>();
            // The civilian is placed on the unit that holds a civilian in the active mission's
            // first civilian sequence, so the save counts toward CIVILIAN_TO_SAVE_COUNT.
            List<SequenceData> civilianSequences = Get<List<SequenceData>>(context.ActiveMission, "m_CivilianSequences");
            civilian.Place(civilianSequences[0].UnitDatas.Find(u => u.ContainsCivilian), null, Vector3.zero);
            context.OnCivilianSaved(civilian);
            Assert.Equal(eGamePlayStateID.OUTRO, context.CurrentState.StateId);
            // Entering the outro shows the background room again and hides the settings button.
            Assert.True(room.activeSelf && !Get<GameObject>(settings, "m_SettingsButton").activeSelf);
            Engine.Run(12, 0.1f);
            // 1.2 s into the outro, which is past the registered 1 s delay, the clear line is
            // playing.
            Assert.Equal("FTUX_CLEAR", VOController.CurrentVoiceOverId);
            Engine.Run(12, 0.1f);
            Assert.Equal(700f, CameraManager.Instance.MainCamera.orthographicSize);
            // A second animator trigger has fired by now, while the tutorial view is still up.
            Assert.True(tutorialView.activeSelf && animator.Triggers.Count == 2);
            Engine.Run(13, 0.1f);
            Assert.Equal(1500f, line.localPosition.y);
            Assert.False(tutorialView.activeSelf || bot.gameObject.activeSelf);
            Assert.True(mainMenuView.activeSelf);
            // Completion is stored under "FTUX_Completed"; the false default makes the assert fail
            // if it was never saved.
            Assert.True(SaveManager.Instance.Load("FTUX_Completed", false));
        }
    }
}
