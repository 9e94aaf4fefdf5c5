// Stand-in for the Unity engine, which no registry serves. It is not the engine and draws nothing:
// it holds only the members this project's scripts call, and the small part of the engine that
// lets them run (objects found by type, a frame step with Start, Update and coroutines, held keys,
// scene requests). The host (example/, tests/) drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public enum KeyCode { Escape }

    public class Object
    {
        // Every engine object belongs to the scene loaded when it was made.
        public Object() { Engine.objects.Add(this); }

        public static Object FindObjectOfType(Type type) => Engine.objects.Find(type.IsInstanceOfType);
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        public void Rotate(float x, float y, float z) =>
            eulerAngles = new Vector3(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
    }

    public class GameObject : Object
    {
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) => activeSelf = value;
    }

    // A started coroutine, which StopCoroutine takes to stop it.
    public class Coroutine
    {
        internal readonly IEnumerator routine;
        internal Coroutine(IEnumerator routine) { this.routine = routine; }
    }

    public class MonoBehaviour : Object
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(routine);
            return new Coroutine(routine);
        }

        public void StopCoroutine(Coroutine coroutine) => Engine.waiting.RemoveAll(w => w.routine == coroutine.routine);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class Input
    {
        // The keys the host holds down.
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Application
    {
        public static int loadedLevel;
        // The scene last asked for, by name or build index, for the host to load; null when none.
        public static object requested;
        public static void LoadLevel(string name) => requested = name;
        public static void LoadLevel(int index) => requested = index;
    }

    public static class Engine
    {
        internal static readonly List<Object> objects = new List<Object>();
        static readonly HashSet<Object> started = new HashSet<Object>();
        internal static readonly List<(IEnumerator routine, double at)> waiting = new List<(IEnumerator, double)>();
        static double scaledClock;

        // Loads the scene with this build index: nothing of the scene before stays.
        public static void LoadScene(int index)
        {
            objects.Clear();
            started.Clear();
            waiting.Clear();
            Application.loadedLevel = index;
            Application.requested = null;
        }

        // One frame of this many real seconds: Start once, Update, then the coroutines whose wait
        // has passed in scaled time.
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            scaledClock += Time.deltaTime;
            foreach (Object behaviour in objects.ToArray())
                if (behaviour is MonoBehaviour && started.Add(behaviour)) Call(behaviour, "Start");
            foreach (Object behaviour in objects.ToArray())
                if (behaviour is MonoBehaviour) Call(behaviour, "Update");
            var due = waiting.FindAll(w => w.at <= scaledClock);
            waiting.RemoveAll(due.Contains);
            due.ForEach(w => Resume(w.routine));
        }

        // Runs a coroutine up to its next yield.
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((routine, scaledClock + ((WaitForSeconds)routine.Current).seconds));
        }

        static void Call(Object behaviour, string name) =>
            behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
        public string text;
    }
}
