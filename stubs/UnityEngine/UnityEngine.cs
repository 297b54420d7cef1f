// A plain stand-in for the Unity engine, which can't be had here: only the UnityEngine members that
// the scripts in src/ use, plus what a host needs to run them (a GameObject holding components,
// clips given to an Animation by name, held keys, and one frame of the player loop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
    }

    public class Transform
    {
        public Vector3 position;
    }

    public static class RenderSettings
    {
        public static Color fogColor;
        public static float fogDensity;
    }

    public enum KeyCode { W, S, A, D, J, Space, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // Host side: the keys held from now on, all others released.
        public static void Hold(params KeyCode[] keys)
        {
            held.Clear();
            held.UnionWith(keys);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum PlayMode { StopAll }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
    }

    public class Animation : Component
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] => states[name];

        // Host side: the clip now playing, null before any.
        public AnimationState playing { get; private set; }

        public void AddClip(string name) => states[name] = new AnimationState { name = name };

        public void Play(string name, PlayMode mode) => playing = states[name];

        public void CrossFade(string name) => playing = states[name];
    }

    public class MonoBehaviour : Component
    {
        private class Routine
        {
            public IEnumerator body;
            public float yieldedAt, wait;
        }

        private readonly List<Routine> routines = new List<Routine>();
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { body = routine };
            if (Step(r, gameObject.time))
                routines.Add(r);
        }

        // Runs a coroutine to its next yield; false once it has ended.
        private static bool Step(Routine r, float now)
        {
            if (!r.body.MoveNext())
                return false;
            r.yieldedAt = now;
            r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0f;
            return true;
        }

        // Resumes each coroutine whose wait has passed; yield return null waits for the next frame.
        internal void ResumeCoroutines(float now)
        {
            foreach (var r in routines.ToArray())
                if (now > r.yieldedAt && now - r.yieldedAt >= r.wait && !Step(r, now))
                    routines.Remove(r);
        }

        // Calls a method found by name, as the engine calls Start, Update and SendMessage's receivers.
        internal void Call(string name, params object[] args)
        {
            GetType().GetMethod(name, args.Select(a => a.GetType()).ToArray())?.Invoke(this, args);
        }
    }

    public class GameObject
    {
        private readonly List<Component> components = new List<Component>();
        internal float time;

        public Transform transform { get; } = new Transform();

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public void SendMessage(string methodName, object value)
        {
            foreach (var b in Behaviours())
                b.Call(methodName, value);
        }

        // Host side: one frame of the player loop, deltaTime seconds after the last one.
        public void Frame(float deltaTime)
        {
            time += deltaTime;
            var behaviours = Behaviours();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in behaviours)
                b.Call("Update");
            foreach (var b in behaviours)
                b.ResumeCoroutines(time);
        }

        private List<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();
    }
}
