using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HudTests : EngineTest
    {
        // A 1080-high orthographic view centred on the origin: screen pixel = world position + (960, 540).
        private static Camera MakeTouchCamera(bool addToTouchManager)
        {
            var go = new GameObject("Camera");
            go.SetActive(false);
            Camera cam = go.AddComponent<Camera>();
            cam.orthographic = true;
            cam.orthographicSize = 540f;
            go.transform.position = new Vector3(0f, 0f, -10f);
            go.AddComponent<CameraSetup>().m_AddToTouchManager = addToTouchManager;
            go.SetActive(true);
            return cam;
        }

        private static T MakeButton<T>(float x, float y) where T : UIButton
        {
            var go = new GameObject(typeof(T).Name);
            go.transform.position = new Vector3(x, y, 0f);
            go.AddComponent<BoxCollider>().size = new Vector3(200f, 200f, 1f);
            return go.AddComponent<T>();
        }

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
            Engine.Tick(0.02f);

            Assert.True(TouchManager.Instance.HasCamera(flagged));
            Assert.False(TouchManager.Instance.HasCamera(plain));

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

            Touch(1, 0f, 0f, TouchPhase.Began);
            Touch(1, 50f, 0f, TouchPhase.Moved);
            Touch(1, 50f, 0f, TouchPhase.Ended);
            Touch(1, 0f, 0f, TouchPhase.Began);
            Touch(1, 300f, 0f, TouchPhase.Moved);
            Touch(1, 0f, 0f, TouchPhase.Ended);
            Touch(2, 0f, 0f, TouchPhase.Began);
            Touch(2, 0f, 0f, TouchPhase.Canceled);
            Touch(3, 300f, 0f, TouchPhase.Began);
            button.SetEnabled(false);
            Touch(4, 0f, 0f, TouchPhase.Began);

            Assert.Equal("down fired down cancel down cancel ", log);
        }
    }
}
