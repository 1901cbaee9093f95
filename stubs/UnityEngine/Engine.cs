// Stand-in for the Unity engine's player loop (this class exists only in the stand-in): the host
// calls Tick once a frame. A frame sets Time, calls Start once then Update on active enabled
// behaviours, steps coroutines, calls LateUpdate, then OnGUI (one GUI pass), sends OnTriggerEnter2D
// to newly overlapping enabled 2D box colliders, destroys what Destroy marked and clears the
// touches Touch injected.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<(Object target, float time)> s_ToDestroy = new List<(Object, float)>();
        private static readonly HashSet<(Collider2D, Collider2D)> s_Overlaps = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>While true, new GameObjects are assets (prefabs): they are not in the scene
        /// and none of their messages run. Use <see cref="Prefab"/>.</summary>
        internal static bool CreatingAssets { get; private set; }

        public static int FrameCount { get; private set; }

        /// <summary>Builds a prefab: every GameObject made inside build is an asset, kept out of
        /// the scene until instantiated.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build = null)
        {
            bool previous = CreatingAssets;
            CreatingAssets = true;
            try
            {
                var prefab = new GameObject(name);
                build?.Invoke(prefab);
                return prefab;
            }
            finally
            {
                CreatingAssets = previous;
            }
        }

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static void Unregister(GameObject go) { s_Objects.Remove(go); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && !go.IsAsset) yield return go;
            }
        }

        internal static void MarkForDestroy(Object target, float time = float.MinValue)
        {
            s_ToDestroy.Add((target, time));
        }

        /// <summary>Injects a touch that Input reports during the next frame (screen pixels).</summary>
        public static void Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            Input.s_Touches.Add(new Touch { fingerId = fingerId, position = position, phase = phase });
        }

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Tick(float deltaTime)
        {
            FrameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            List<MonoBehaviour> behaviours = ActiveBehaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.m_Started && behaviour.isActiveAndEnabled)
                {
                    behaviour.m_Started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.m_Started && behaviour.isActiveAndEnabled) Send(behaviour, "Update");
            }
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.m_Coroutines.Count > 0) behaviour.StepCoroutines();
            }
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.m_Started && behaviour.isActiveAndEnabled) Send(behaviour, "LateUpdate");
            }
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.m_Started && behaviour.isActiveAndEnabled) Send(behaviour, "OnGUI");
            }
            SendTriggers();
            FlushDestroyed();
            Input.s_Touches.Clear();
        }

        /// <summary>Runs frames ticks of deltaTime seconds each.</summary>
        public static void Run(int frames, float deltaTime)
        {
            for (int i = 0; i < frames; i++) Tick(deltaTime);
        }

        /// <summary>Empties the scene (its objects now compare equal to null, with no messages sent),
        /// the Resources registry, and sets the clock back to zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                foreach (Component component in go.m_Components) component.m_Destroyed = true;
                go.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_ToDestroy.Clear();
            s_Overlaps.Clear();
            Input.s_Touches.Clear();
            FrameCount = 0;
            Time.Reset();
            Resources.ClearRegistry();
        }

        private static List<MonoBehaviour> ActiveBehaviours()
        {
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component component in go.m_Components)
                {
                    if (component is MonoBehaviour behaviour && behaviour.m_Awoken) behaviours.Add(behaviour);
                }
            }
            return behaviours;
        }

        private static void FlushDestroyed()
        {
            foreach (var pending in s_ToDestroy.ToArray())
            {
                if (pending.time > Time.time) continue;
                s_ToDestroy.Remove(pending);
                if (!Object.IsNull(pending.target)) pending.target.DestroyNow();
            }
        }

        private static void SendTriggers()
        {
            var colliders = new List<BoxCollider2D>();
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D>())
                {
                    if (box.enabled) colliders.Add(box);
                }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (s_Overlaps.Contains((a, b))) continue;
                    SendTo(a.gameObject, "OnTriggerEnter2D", b);
                    SendTo(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
            s_Overlaps.Clear();
            s_Overlaps.UnionWith(now);
        }

        private static void SendTo(GameObject go, string message, object argument)
        {
            if (go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (Component component in go.m_Components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.isActiveAndEnabled) Send(behaviour, message, argument);
            }
        }

        /// <summary>Calls a message as the engine does: an exception is logged and the frame goes on.</summary>
        internal static void Send(object target, string message, object argument = null)
        {
            MethodInfo method = Messages.Find(target.GetType(), message);
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
