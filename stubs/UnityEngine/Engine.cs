// A stand-in for the Unity engine: the host's side. It keeps the scene, runs one frame at a time
// and loads scenes through the host's builder.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float rate;
            public Timer(MonoBehaviour target, string method, double due, float rate) { this.target = target; this.method = method; this.due = due; this.rate = rate; }
        }

        /// <summary>The objects in the scene; a prefab is kept out of it.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double time;
        public static int frame;
        static int requested = -1;

        /// <summary>The build list: scene names by index.</summary>
        public static string[] scenes = new string[0];
        /// <summary>Builds scene i into the emptied scene.</summary>
        public static Action<int> build;
        /// <summary>Told of every Instantiate.</summary>
        public static Action<GameObject> instantiated;

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        /// <summary>Takes the object and its children out of the scene: a prefab gets no messages.</summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        internal static void Request(int index) { requested = index; }

        /// <summary>Empties the scene, keeping statics, and has the host build scene index.</summary>
        public static void Load(int index)
        {
            foreach (GameObject go in objects.ToArray()) Remove(go);
            invokes.Clear();
            destroys.Clear();
            Physics.contacts.Clear();
            requested = -1;
            Application.loadedLevel = index;
            build(index);
        }

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) Remove(child.gameObject);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb) yield return mb;
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.gameObject.activeInHierarchy && !mb.destroyed) mb.Call(message);
        }

        /// <summary>One frame: new behaviours get Awake then Start, then FixedUpdate, physics, Update,
        /// due Invokes, LateUpdate, due Destroys and a requested scene load.</summary>
        public static void Frame()
        {
            time += Time.deltaTime;
            frame++;
            for (bool found = true; found;)
            {
                found = false;
                foreach (MonoBehaviour mb in Behaviours())
                    if (!mb.awoken) { mb.awoken = found = true; mb.Call("Awake"); }
                foreach (MonoBehaviour mb in Behaviours())
                    if (!mb.started) { mb.started = found = true; mb.Call("Start"); }
            }
            Call("FixedUpdate");
            Physics.Step();
            Call("Update");
            foreach (Timer t in invokes.ToArray())
            {
                if (t.due > time + 1e-6 || !invokes.Contains(t)) continue;
                if (t.rate > 0) t.due += t.rate; else invokes.Remove(t);
                t.target.Call(t.method);
            }
            Call("LateUpdate");
            foreach (var d in destroys.ToArray())
            {
                if (d.due > time + 1e-6) continue;
                destroys.Remove(d);
                if (d.obj is GameObject go) Remove(go);
                else if (d.obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            invokes.RemoveAll(i => i.target.destroyed);
            if (requested >= 0) Load(requested);
            Input.EndFrame();
        }
    }
}
