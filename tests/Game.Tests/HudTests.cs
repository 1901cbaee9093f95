/*
 * Tests the in-game HUD by building scene objects by hand, filling private fields through the base
 * class's Set and Get helpers (which take field names as strings), then driving frames and touches
 * through Engine and checking the resulting state. The touch tests follow one path: a touch camera
 * registered with TouchManager, buttons hit-tested by 200-unit box colliders, and Touch, which
 * turns world coordinates into screen pixels and ticks one frame so each phase is handled before
 * the next. The last two tests check the life panel's heart layout and pop-in, and the tap hint's
 * timed grow, idle and shrink cycle.
 */
using System.Collections.Generic;
using TelraTia.LandanoAnimations;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HudTests : EngineTest
    {
        /// <summary>
        /// Its LoadMission override is empty, so the test supplies lanes and characters through
        /// fields rather than through mission loading.
        /// </summary>
        private class LevelContext : GamePlayContext
        {
            protected override void LoadMission() { }
        }

        // A 1080-high orthographic view centred on the origin: screen pixel = world position + (960, 540).
        private static Camera MakeTouchCamera(bool addToTouchManager)
        {
            var go = new GameObject("Camera");
            // The object stays inactive while components are added, so CameraSetup's lifecycle
            // callbacks only run on activation, after m_AddToTouchManager is already set.
            go.SetActive(false);
            Camera cam = go.AddComponent<Camera>();
            cam.orthographic = true;
            cam.orthographicSize = 540f;
            // The camera sits at z -10, in front of the buttons at z 0 and the swipe area at z 10.
            go.transform.position = new Vector3(0f, 0f, -10f);
            go.AddComponent<CameraSetup>().m_AddToTouchManager = addToTouchManager;
            go.SetActive(true);
            return cam;
        }

        /// <summary>
        /// The unscaled 200x200 collider is centred on (x, y), so a touch hits only within 100
        /// world units of the centre on each axis. A move to x 50 stays on a button at 0, and a
        /// move to x 300 leaves it.
        /// </summary>
        private static T MakeButton<T>(float x, float y) where T : UIButton
        {
            var go = new GameObject(typeof(T).Name);
            go.transform.position = new Vector3(x, y, 0f);
            go.AddComponent<BoxCollider>().size = new Vector3(200f, 200f, 1f);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Example: world (800, -400) becomes pixel (1760, 140). The tick after each event lets
        /// that phase be processed before the caller sends the next one or asserts.
        /// </summary>
        private static void Touch(int finger, float worldX, float worldY, TouchPhase phase)
        {
            Engine.Touch(finger, new Vector2(worldX + 960f, worldY + 540f), phase);
            Engine.Tick(0.02f);
        }

        [Fact]
        public void CameraSetupAddsItsCameraOnlyWhenFlaggedAndRemovesItOnDestroy()
        {
            Camera flagged = MakeTouchCamera(true);
            Camera plain = MakeTouchCamera(false);
            // One frame lets both cameras' setup run before the touch manager is queried.
            Engine.Tick(0.02f);

            Assert.True(TouchManager.Instance.HasCamera(flagged));
            Assert.False(TouchManager.Instance.HasCamera(plain));

            // Unity defers Destroy to the end of the frame, so the removal is only checked after a
            // tick.
            Object.Destroy(flagged.gameObject);
            Engine.Tick(0.02f);
            Assert.False(TouchManager.Instance.HasCamera(flagged));
        }

        [Fact]
        public void ATouchThatLeavesTheButtonOrIsCancelledCancelsThePress()
        {
            MakeTouchCamera(true);
            UIButton button = MakeButton<UIButton>(0f, 0f);
            string log = "";
            button.ButtonDownResponse += () => log += "down ";
            button.ButtonFiredResponse += () => log += "fired ";
            button.ButtonCancelResponse += () => log += "cancel ";
            Engine.Tick(0.02f);

            // Finger 1 presses at the centre and drifts to x 50, still inside the 100-unit
            // half-width, so releasing fires: "down fired".
            Touch(1, 0f, 0f, TouchPhase.Began);
            Touch(1, 50f, 0f, TouchPhase.Moved);
            Touch(1, 50f, 0f, TouchPhase.Ended);
            // This press moves to x 300 and leaves the collider, which cancels it. The later
            // release back at the centre adds nothing.
            Touch(1, 0f, 0f, TouchPhase.Began);
            Touch(1, 300f, 0f, TouchPhase.Moved);
            Touch(1, 0f, 0f, TouchPhase.Ended);
            // An explicit Canceled phase cancels just as leaving does.
            Touch(2, 0f, 0f, TouchPhase.Began);
            Touch(2, 0f, 0f, TouchPhase.Canceled);
            // A touch that begins outside the collider never presses, and a disabled button
            // ignores touch 4, so the log ends after the third "cancel".
            Touch(3, 300f, 0f, TouchPhase.Began);
            button.SetEnabled(false);
            Touch(4, 0f, 0f, TouchPhase.Began);

            Assert.Equal("down fired down cancel down cancel ", log);
        }
    
        /// <summary>
        /// Sets the id and sub-state list directly on a fresh state component. The character test
        /// reads CurrentState.CurrentSubState.StateId from these ids.
        /// </summary>
        private static T MakeState<T>(string id, params CharacterState[] subStates) where T : CharacterState
        {
            T state = new GameObject(id).AddComponent<T>();
            Set(state, "m_StateId", id);
            Set(state, "m_SubStates", new List<CharacterState>(subStates));
            return state;
        }

        /// <summary>
        /// The lane's character anchor is a separate transform at height y. The test puts the top
        /// lane at 100 and the bottom at -100.
        /// </summary>
        private static Lane MakeLane(GameEnums.eLane type, float y)
        {
            Lane lane = new GameObject(type.ToString()).AddComponent<Lane>();
            var anchor = new GameObject("Anchor").transform;
            anchor.position = new Vector3(0f, y, 0f);
            Set(lane, "m_LaneType", type);
            Set(lane, "m_CharacterAnchor", anchor);
            return lane;
        }

        [Fact]
        public void TouchesOnTheHudJumpOnceUntilReleasedAndChangeLane()
        {
            MakeTouchCamera(true);
            new GameObject("Sequences").AddComponent<SequenceController>();
            Lane top = MakeLane(GameEnums.eLane.TOP, 100f), bottom = MakeLane(GameEnums.eLane.BOTTOM, -100f);
            CharacterState running = MakeState<CharacterState>("RUNNING"), jumping = MakeState<CharacterState>("JUMPING");
            var characterGo = new GameObject("Bot");
            // The character stays inactive until m_States is filled, so its activation callbacks
            // see the single BOT_MODE state with RUNNING and JUMPING as sub-states.
            characterGo.SetActive(false);
            Character character = characterGo.AddComponent<Character>();
            Set(character, "m_States", new List<CharacterState> { MakeState<CharacterState>("BOT_MODE", running, jumping) });
            characterGo.SetActive(true);
            character.PlaceOnLane(top);
            LevelContext context = new GameObject("Level").AddComponent<LevelContext>();
            // Disabled, so Unity calls none of its per-frame updates. It still carries the lanes
            // and character wired below.
            context.enabled = false;
            Set(context, "m_TopLane", top);
            Set(context, "m_BottomLane", bottom);
            Set(context, "m_Characters", new List<Character> { character });

            var uiGo = new GameObject("HUD");
            // The HUD stays inactive until its action, change-lane and swipe fields are wired.
            uiGo.SetActive(false);
            InGameUIController ui = uiGo.AddComponent<InGameUIController>();
            // The swipe area covers the full 1920x1080 view. At z 10 it lies farther from the
            // camera than the two buttons in the bottom corners.
            TransformationMotion swipe = MakeButton<TransformationMotion>(0f, 0f);
            swipe.transform.position = new Vector3(0f, 0f, 10f);
            swipe.GetComponent<BoxCollider>().size = new Vector3(1920f, 1080f, 1f);
            Set(ui, "m_ActionButton", MakeButton<UIButton>(800f, -400f));
            Set(ui, "m_ChangeLaneButton", MakeButton<UIButton>(-800f, -400f));
            Set(ui, "m_TransformationMotion", swipe);
            uiGo.SetActive(true);
            Engine.Tick(0.02f);

            // Pressing the action button at (800, -400) starts a jump.
            Touch(1, 800f, -400f, TouchPhase.Began);
            Assert.Equal("JUMPING", character.CurrentState.CurrentSubState.StateId);
            // 50 frames of 0.02 s give one second. The character is then back to RUNNING, yet a
            // second finger pressing while finger 1 is still held does not jump.
            Engine.Run(50, 0.02f);
            Touch(2, 800f, -400f, TouchPhase.Began);
            Assert.Equal("RUNNING", character.CurrentState.CurrentSubState.StateId);
            Touch(2, 800f, -400f, TouchPhase.Canceled);
            Touch(1, 800f, -400f, TouchPhase.Ended);
            // With both fingers up again, a fresh press jumps, so the rule is one jump per press
            // until every touch is released.
            Touch(3, 800f, -400f, TouchPhase.Began);
            Assert.Equal("JUMPING", character.CurrentState.CurrentSubState.StateId);
            Touch(3, 800f, -400f, TouchPhase.Ended);
            Engine.Run(50, 0.02f);

            // The change-lane button at (-800, -400) targets the other lane, bottom, since the
            // character is on top.
            Touch(4, -800f, -400f, TouchPhase.Began);
            Assert.Same(bottom, character.NextLane);
            Engine.Run(20, 0.02f);
            // Dragging upward 300 world units over two moves on the swipe area sends the character
            // back to the top lane.
            Touch(5, 0f, 0f, TouchPhase.Began);
            Touch(5, 0f, 150f, TouchPhase.Moved);
            Touch(5, 0f, 300f, TouchPhase.Moved);
            Assert.Same(top, character.NextLane);
            Engine.Run(20, 0.02f);

            // With touch handling switched off, the change-lane press is ignored and NextLane
            // stays on top.
            TouchManager.Instance.IsHandlingTouches = false;
            Touch(6, -800f, -400f, TouchPhase.Began);
            Assert.Same(top, character.NextLane);
        }
    
        /// <summary>
        /// Reads the animator's private m_Current request and the public Clip field on its runtime
        /// type. It expects a request to be present: a null m_Current would throw at GetType.
        /// </summary>
        private static string PlayingClip(LandanoAnimator heart)
        {
            object request = Get<object>(heart, "m_Current");
            return ((LandanoAnimator.ClipData)request.GetType().GetField("Clip").GetValue(request)).Name;
        }

        [Fact]
        public void LifePanelShowsAHeartPerTwoLivesFromTheEndAndPopsInOnlyHiddenOnes()
        {
            var panelGo = new GameObject("LifePanel");
            panelGo.SetActive(false);
            var particle = new GameObject("Particle").AddComponent<ParticleSystem>();
            var hearts = new List<LandanoAnimator>();
            // Three hearts 100 units apart, each with a FULL and a HALF clip of one second, all
            // hidden until the panel sets them.
            for (int i = 0; i < 3; i++)
            {
                var heartGo = new GameObject("Heart" + i);
                heartGo.transform.SetParent(panelGo.transform);
                heartGo.transform.localPosition = new Vector3(100f * i, 0f, 0f);
                heartGo.SetActive(false);
                LandanoAnimator heart = heartGo.AddComponent<LandanoAnimator>();
                Set(heart, "m_Clips", new List<LandanoAnimator.ClipData> { new LandanoAnimator.ClipData { Name = "FULL", Length = 1f }, new LandanoAnimator.ClipData { Name = "HALF", Length = 1f } });
                hearts.Add(heart);
            }
            LifeUIPanel panel = panelGo.AddComponent<LifeUIPanel>();
            Set(panel, "m_AddHeartParticle", particle);
            Set(panel, "m_AnimatedHearts", hearts);
            panelGo.SetActive(true);

            // Hearts are filled from the end, two lives each. With 5 lives, hearts[2] holds lives
            // 1–2 (FULL), hearts[1] holds 3–4 (FULL) and hearts[0] holds 5 (HALF). The add-heart
            // particle starts playing.
            panel.UpdateLifeCount(5);
            Assert.Equal(new[] { "HALF", "FULL", "FULL" }, hearts.ConvertAll(PlayingClip));
            Assert.True(particle.isPlaying);
            // After 20 frames (0.4 s) the last heart's pop-in has reached a scale of 0.75.
            Engine.Run(20, 0.02f);
            Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), hearts[2].transform.localScale);

            // With 4 lives only two hearts are needed, so hearts[0] is hidden and becomes the next
            // empty heart position.
            panel.UpdateLifeCount(4);
            Assert.False(hearts[0].gameObject.activeSelf);
            Assert.Equal(hearts[0].transform.position, panel.GetNextEmptyHeartPos());
            // 3 lives leave hearts[1] with one life, so it plays HALF and is now the next position
            // to fill.
            panel.UpdateLifeCount(3);
            Assert.Equal(new[] { false, true, true }, hearts.ConvertAll(h => h.gameObject.activeSelf));
            Assert.Equal("HALF", PlayingClip(hearts[1]));
            Assert.Equal(hearts[1].transform.position, panel.GetNextEmptyHeartPos());
            // With 1 life, hearts[2] is the only heart in use, holding one life, so it is the next
            // to fill.
            panel.UpdateLifeCount(1);
            Assert.Equal(hearts[2].transform.position, panel.GetNextEmptyHeartPos());

            // Going to 6 lives reshows hearts[0], which restarts from scale zero. hearts[2], which
            // stayed visible, keeps its 0.75, and the particle moves to the heart that reappeared.
            panel.UpdateLifeCount(6);
            Assert.Equal(Vector3.zero, hearts[0].transform.localScale);
            Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), hearts[2].transform.localScale);
            Assert.Equal(hearts[0].transform.localPosition, particle.transform.localPosition);
            Assert.Equal(6, panel.LastLifeCount);
        }

        [Fact]
        public void TapHintGrowsIdlesShrinksAndEndsKeepingItsPosition()
        {
            var hintGo = new GameObject("TapHint");
            hintGo.SetActive(false);
            var hintObject = new GameObject("Hand");
            hintObject.transform.SetParent(hintGo.transform);
            // Scale 2 is the hand's resting size. The hint grows to it and restores it when it
            // ends.
            hintObject.transform.localScale = new Vector3(2f, 2f, 2f);
            Animation animation = hintObject.AddComponent<Animation>();
            TapHint hint = hintGo.AddComponent<TapHint>();
            Set(hint, "m_HintObject", hintObject);
            Set(hint, "m_Animation", animation);
            hintGo.SetActive(true);
            Assert.False(hintObject.activeSelf);

            // Starting shows the hand at zero scale.
            hint.StartHint(new Vector3(300f, 200f, 0f));
            Assert.True(hintObject.activeSelf);
            Assert.Equal(Vector3.zero, hintObject.transform.localScale);
            // 4 frames of 0.25 s: after one second the hand is at full size with its animation
            // playing.
            Engine.Run(4, 0.25f);
            Assert.Equal(new Vector3(2f, 2f, 2f), hintObject.transform.localScale);
            Assert.True(animation.isPlaying);
            // Another second of idling, then half a second into the shrink: the hand is still
            // shown but below full size.
            Engine.Run(4, 0.25f);
            Engine.Run(2, 0.25f);
            Assert.True(hintObject.activeSelf);
            Assert.True(hintObject.transform.localScale.x < 2f);
            // A further half second ends the hint: the hand is hidden and its scale is reset to 2
            // for the next start.
            Engine.Run(2, 0.25f);
            Assert.False(hintObject.activeSelf);
            Assert.Equal(new Vector3(2f, 2f, 2f), hintObject.transform.localScale);

            // StartHint without an argument reuses the last position (300, 200), overriding
            // wherever the hand was moved.
            hintObject.transform.position = Vector3.zero;
            hint.StartHint();
            Assert.Equal(new Vector3(300f, 200f, 0f), hintObject.transform.position);
            Engine.Run(2, 0.25f);
            // StopHint hides the hand at once. Twenty more frames neither reshow it nor leave it
            // at a shrunken scale.
            hint.StopHint();
            Assert.False(hintObject.activeSelf);
            Engine.Run(20, 0.25f);
            Assert.False(hintObject.activeSelf);
            Assert.Equal(new Vector3(2f, 2f, 2f), hintObject.transform.localScale);
        }
    }
}
