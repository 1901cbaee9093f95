/*
 * Checks the Android-facing utilities and the active-item list. The first test registers Java
 * methods on AndroidDevice, calls each Utils helper and compares the logged calls in order, which
 * also shows the calls a helper skips. The second test loads the bundled active-items file and
 * then lets a one-shot local HttpListener answer the server request. DataServerClient.ServerUrl is
 * static, so Dispose clears it after every test.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class UtilsTests : EngineTest
    {
        private const string UTILS = "com.NativeUtilities.Utils.Utils";
        private const string POPUP = "com.NativeUtilities.NativePopup.NativePopup";

        private class PopupListener : MonoBehaviour, INativePopupListener
        {
        }

        /// <summary>
        /// ServerUrl outlives the test instance; clearing it keeps later tests from requesting a
        /// server that has shut down.
        /// </summary>
        public override void Dispose()
        {
            DataServerClient.ServerUrl = null;
            base.Dispose();
        }

        [Fact]
        public void NativeUtilitiesCallTheJavaSide()
        {
            var calls = new List<string>();
            AndroidDevice.Register(UTILS, "GetApplicationVersion", args => "1.2.0");
            AndroidDevice.Register(UTILS, "GetApplicationVersionCode", args => "45");
            AndroidDevice.Register(UTILS, "GetDeviceVolume", args => 0);
            AndroidDevice.Register(UTILS, "GetDeviceFreeSpace", args => 5242880f);
            AndroidDevice.Register(UTILS, "IsAppInstalled", args => { calls.Add("installed " + args[0]); return true; });
            AndroidDevice.Register(UTILS, "OpenStore", args => { calls.Add("store " + args[0]); return null; });
            AndroidDevice.Register(UTILS, "CreateLocalFile", args => false);
            AndroidDevice.Register(UTILS, "ShowSpinner", args => { calls.Add("spinner " + args[0]); return null; });
            AndroidDevice.Register(POPUP, "ShowPopup", args => { calls.Add("popup " + string.Join("|", args)); return null; });
            AndroidDevice.Register(UTILS, "getAssetList", args => (string)args[0] == "Data" ? new[] { "a.json" } : null);

            // The version name and code are joined with a single space.
            Assert.Equal("1.2.0 45", Utils.GetVersionLabelString());
            // A volume of 0 counts as off.
            Assert.True(Utils.IsDeviceVolumeOff());
            // 5242880 bytes reported by Java comes back as 5, i.e. divided by 1024 twice.
            Assert.Equal(5, Utils.GetDeviceFreeSpace());
            // An empty scheme returns false without reaching Java, as the log holds only
            // "installed scheme".
            Assert.False(Utils.IsAppInstalled(""));
            Assert.True(Utils.IsAppInstalled("scheme"));
            // An empty id opens nothing: only "store id" appears in the log.
            Utils.OpenStore("", "url");
            Utils.OpenStore("id", "url");
            Assert.False(Utils.CreateLocalFile("/data", "save.txt", "text"));
            // The safe area matches the full 1920x1080 screen set by EngineTest.
            Assert.Equal(new Vector2(1920, 1080), Utils.SafeAreaSize());
            Assert.Equal(new[] { "a.json" }, Utils.GetAndroidAssets("Data"));
            Assert.Null(Utils.GetAndroidAssets("Empty"));

            var listener = new GameObject("PopupDelegate");
            listener.AddComponent<PopupListener>();
            // Logged arguments are title, message, cancel, the buttons joined by "__-__" with
            // empty ones dropped, a "__-__" separator, then the listener's object name; null text
            // shows as empty.
            Utils.ShowNativePopup("Title", null, "Cancel", new[] { "A", "", "B" }, listener);
            // This call and the next leave no popup in the log: one has a null cancel label, the
            // other an empty message.
            Utils.ShowNativePopup("Title", "Message", null);
            Utils.ShowNativePopup(null, "", "Cancel");
            // An object without an INativePopupListener component passes an empty listener name.
            Utils.ShowNativePopup(null, "Message", "OK", null, new GameObject("NotAListener"));

            // While the spinner shows, TouchManager stops handling touches, and hiding it restores
            // them.
            Utils.ShowSpinner(true);
            Assert.False(TouchManager.Instance.IsHandlingTouches);
            Utils.ShowSpinner(false);
            Assert.True(TouchManager.Instance.IsHandlingTouches);

            Assert.Equal(new[] { "installed scheme", "store id", "popup Title||Cancel|A__-__B|__-__|PopupDelegate",
                "popup |Message|OK||__-__|", "spinner True", "spinner False" }, calls);
        }

        [Fact]
        public void ActiveItemsComeFromTheBundledFileThenTheServer()
        {
            Resources.Register("DynamicConfigs/ActiveItems", new TextAsset("{\"ACTIVE\": [\"a\"], \"INACTIVE\": [\"b\"]}"));
            ActiveItemManager.Instance.Initialize();
            Assert.True(ActiveItemManager.Instance.IsInactive("b"));
            // With no server URL set, running the engine leaves the bundled list in place.
            Engine.Run(2, 0.1f);
            Assert.True(ActiveItemManager.Instance.IsInactive("b"));

            int port = FreePort();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                Task serve = server.GetContextAsync().ContinueWith(context =>
                {
                    // The listener answers only one request; any path other than /ActiveItems gets
                    // an empty body.
                    byte[] body = Encoding.UTF8.GetBytes(context.Result.Request.Url.AbsolutePath == "/ActiveItems" ? "{\"INACTIVE\": [\"c\"]}" : "");
                    context.Result.Response.OutputStream.Write(body, 0, body.Length);
                    context.Result.Response.Close();
                });
                DataServerClient.ServerUrl = "http://127.0.0.1:" + port;
                ActiveItemManager.Instance.Initialize();
                // Polls for up to 500 ticks of about 10 ms so the reply has time to arrive and be
                // applied on a tick.
                for (int i = 0; i < 500 && !ActiveItemManager.Instance.IsInactive("c"); i++)
                {
                    Engine.Tick(0.01f);
                    System.Threading.Thread.Sleep(10);
                }
            }
            Assert.True(ActiveItemManager.Instance.IsInactive("c"));
            // "b" is no longer inactive, so the server list replaces the bundled one rather than
            // adding to it.
            Assert.False(ActiveItemManager.Instance.IsInactive("b"));
        }

        private static int FreePort()
        {
            // Binding port 0 lets the system choose a free port, which is read and released for
            // the HttpListener to use.
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
