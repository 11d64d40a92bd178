// Stand-in for the Unity engine, not Unity itself: only the members that src/ calls, plus RunFrame,
// which does what the engine's loop does each frame. One scene, no rendering; print, Debug.Log and
// Application.OpenURL write a line on standard output, and PlayerPrefs keeps ints in memory.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            MonoBehaviour.live.FindAll(behaviour => behaviour.gameObject == obj).ForEach(behaviour => behaviour.Send("OnDestroy"));
        }

        // There is one scene only, so there is nothing to keep across scene loads.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var component = new T { gameObject = this };
            MonoBehaviour.live.Add(component);
            component.Send("Awake");
            return component;
        }
    }

    public class MonoBehaviour : Object
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        bool started;

        public GameObject gameObject { get; internal set; }

        public static void print(object message) => Console.WriteLine(message);

        internal void Send(string message) => GetType()
            .GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(this, null);

        public static void RunFrame()
        {
            var all = live.ToArray();
            foreach (var behaviour in all)
                if (!behaviour.gameObject.destroyed && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            foreach (var behaviour in all)
                if (!behaviour.gameObject.destroyed)
                    behaviour.Send("Update");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // Nothing is opened here: the URL is written instead.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => ints[key] = value;
    }
}

namespace UnityEngine.UI
{
}
