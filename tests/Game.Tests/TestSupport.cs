using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Every test starts on an empty stand-in engine: no scene, no registered assets or
    /// device methods, a fresh PlayerPrefs folder, a 1920x1080 Android screen and a fixed seed.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string TempFolder;

        protected EngineTest()
        {
            Engine.Reset();
            AndroidDevice.Clear();
            Shader.ClearRegistry();
            GUI.Reset();
            TempFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(TempFolder);
            Application.persistentDataPath = TempFolder;
            Application.platform = RuntimePlatform.Android;
            Screen.width = 1920;
            Screen.height = 1080;
            UnityEngine.Random.InitState(1);
        }

        public virtual void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(TempFolder, true); } catch (IOException) { }
        }

        /// <summary>Adds T to an inactive object, lets configure fill it, then wakes it, the way a
        /// scene object is set up before its Awake.</summary>
        protected static T AddConfigured<T>(Action<T> configure) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T component = go.AddComponent<T>();
            configure(component);
            go.SetActive(true);
            return component;
        }

        /// <summary>AddConfigured with the given (field, value) pairs set.</summary>
        protected static T Make<T>(params object[] fields) where T : Component
        {
            return AddConfigured<T>(component =>
            {
                for (int i = 0; i < fields.Length; i += 2) Set(component, (string)fields[i], fields[i + 1]);
            });
        }

        /// <summary>Sets a serialized field the way the inspector would.</summary>
        protected static void Set(object target, string field, object value)
        {
            FindField(target.GetType(), field).SetValue(target, value);
        }

        protected static T Get<T>(object target, string field)
        {
            return (T)FindField(target.GetType(), field).GetValue(target);
        }

        protected static void SetStatic(Type type, string field, object value)
        {
            FindField(type, field).SetValue(null, value);
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo found = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (found != null) return found;
            }
            throw new MissingFieldException(type.Name, name);
        }
    }
}
