/*
 * Checks the camera side of the engine: a CameraManager built on first read with two prefab
 * cameras, cameras that register themselves by name, and components that fit orthographic size,
 * positions and box colliders to the screen. The constructor registers both camera prefabs under
 * Resources paths, so any test here can read CameraManager.Instance. Screen.width and
 * Screen.height are set before each component is added, because the checked values are read right
 * after adding it.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CameraTests : EngineTest
    {
        public CameraTests()
        {
            Resources.Register("Prefabs/Cameras/MainCamera", Engine.Prefab("MainCamera", go =>
            {
                go.AddComponent<Camera>();
                go.transform.position = new Vector3(1f, 2f, -10f);
            }));
            Resources.Register("Prefabs/Cameras/GUICamera", Engine.Prefab("GUICamera", go =>
            {
                go.AddComponent<Camera>().orthographicSize = 384f;
            }));
        }

        [Fact]
        public void TheFirstReadBuildsTheManagerWithBothCameras()
        {
            // No instance exists until Instance is first read, which clones both prefabs. Later
            // reads return the same manager.
            Assert.True(CameraManager.IsInstanceNull);
            CameraManager manager = CameraManager.Instance;

            Assert.False(CameraManager.IsInstanceNull);
            Assert.Equal(new Vector3(1f, 2f, -10f), manager.MainCamera.transform.position);
            Assert.Equal("MainCamera(Clone)", manager.MainCamera.name);
            Assert.Equal(384f, manager.GUICamera.orthographicSize);
            Assert.Same(manager, CameraManager.Instance);
        }

        [Fact]
        public void ManagedCameraRegistersAndUnregistersByName()
        {
            // Adding ManagedCamera also leaves a Camera on the prefab. Each instantiated copy
            // registers that Camera under m_CameraName.
            GameObject prefab = Engine.Prefab("Extra", go => go.AddComponent<ManagedCamera>().m_CameraName = "Extra");
            Assert.NotNull(prefab.GetComponent<Camera>());

            GameObject extra = Object.Instantiate(prefab);
            Assert.Same(extra.GetComponent<Camera>(), CameraManager.Instance["Extra"]);

            // Destroy takes effect on the next tick, so the lookup is checked after
            // Engine.Tick(0). From then on the name maps to null.
            Object.Destroy(extra);
            Engine.Tick(0f);
            Assert.Null(CameraManager.Instance["Extra"]);
        }

        /// <summary>
        /// The rows cover 16:9, 4:3, 16:10 and portrait screens. For 1024 by 768 the size is 384,
        /// half the height.
        /// </summary>
        [Theory]
        [InlineData(1920, 1080, 324f)]
        [InlineData(1024, 768, 384f)]
        [InlineData(800, 500, 320f)]
        [InlineData(768, 1024, 512f)]
        public void ResizeCameraFitsTheScreenWithinItsLimits(int width, int height, float size)
        {
            Screen.width = width;
            Screen.height = height;
            var go = new GameObject("Cam");
            Camera camera = go.AddComponent<Camera>();
            camera.orthographicSize = 5f;
            ResizeCamera resize = go.AddComponent<ResizeCamera>();

            Assert.True(camera.orthographic);
            Assert.Equal(size, camera.orthographicSize, 2);

            // Turning IsActive off restores the projection and size the camera had before the
            // component was added: perspective and 5.
            resize.IsActive = false;
            Assert.False(camera.orthographic);
            Assert.Equal(5f, camera.orthographicSize);
        }

        [Fact]
        public void PortraitCameraKeepsTheWidth()
        {
            Screen.width = 768;
            Screen.height = 1024;
            Camera camera = new GameObject("Portrait").AddComponent<PortraitCamera>().GetComponent<Camera>();
            Assert.Equal(512f, camera.orthographicSize, 3);
        }

        [Fact]
        public void RepositionToResolutionPushesTheWiderAxis()
        {
            RepositionToResolution wide = AddConfigured<RepositionToResolution>(r => r.transform.localPosition = new Vector3(300f, 90f, 0f));
            Assert.Equal(new Vector3(400f, 90f, 0f), wide.transform.localPosition);

            Screen.width = 1024;
            Screen.height = 1024;
            RepositionToResolution square = AddConfigured<RepositionToResolution>(r =>
            {
                r.transform.localPosition = new Vector3(300f, 90f, 0f);
                r.m_TweakOffset = 30f;
            });
            Assert.Equal(300f, square.transform.localPosition.x, 3);
            Assert.Equal(130f, square.transform.localPosition.y, 3);
        }

        [Fact]
        public void ResizeColliderScalesOrGrowsFromItsAnchor()
        {
            ResizeColliderToResizeCam all = AddConfigured<ResizeColliderToResizeCam>(r => r.gameObject.AddComponent<BoxCollider>().size = new Vector3(100f, 50f, 1f));
            // With no anchor the width scales by 4/3, from 100 to 133.333, and the height stays
            // the same.
            Assert.Equal(133.333f, all.m_BoxCollider.size.x, 2);
            Assert.Equal(50f, all.m_BoxCollider.size.y, 3);

            ResizeColliderToResizeCam left = AddConfigured<ResizeColliderToResizeCam>(r =>
            {
                r.gameObject.AddComponent<BoxCollider>().size = new Vector3(100f, 50f, 1f);
                r.m_Anchor = ResizeColliderToResizeCam.eAnchorPos.LEFT;
            });
            // With a LEFT anchor the box widens to 270.667 and its center moves to 85.333. The
            // left edge stays at 85.333 - 270.667 / 2 = -50.
            Assert.Equal(270.667f, left.m_BoxCollider.size.x, 2);
            Assert.Equal(85.333f, left.m_BoxCollider.center.x, 2);

            ResizeColliderToResizeCam top = AddConfigured<ResizeColliderToResizeCam>(r =>
            {
                r.gameObject.AddComponent<BoxCollider>().size = new Vector3(100f, 50f, 1f);
                r.m_Anchor = ResizeColliderToResizeCam.eAnchorPos.TOP;
                r.m_DefaultSize = new Vector2(1024f, 668f);
            });
            // With a TOP anchor and a default size of 1024 by 668, the height doubles to 100 and
            // the center drops to -25. The top edge stays at -25 + 50 = 25.
            Assert.Equal(100f, top.m_BoxCollider.size.y, 2);
            Assert.Equal(-25f, top.m_BoxCollider.center.y, 2);
        }
    }
}
