// Stand-in for the Unity engine's player loop (the host's part, not a Unity API): one world of
// objects, scene loading, frames, Invoke and contacts. The host program calls Load, Frame and Contact.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static bool loading;

        public static IReadOnlyList<GameObject> Objects => objects;

        internal static void Register(GameObject o) => objects.Add(o);

        // Starts an empty world, lets build make the scene without any message, then sends Awake
        // and OnEnable to each active behaviour in the order made.
        public static void Load(Action build)
        {
            objects.Clear();
            invokes.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            Time.deltaTime = 0;
            Input.Touch(false);
            CrossPlatformInputManager.Reset();
            PlayerPrefs.Reset();
            AdsController.Reset();
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var b in objects.ToArray().SelectMany(o => o.GetComponents<MonoBehaviour>())) Refresh(b);
        }

        // One frame of that many real seconds: pending Starts, FixedUpdate, Update, due Invokes.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var all = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
            foreach (var b in all) Tick(b, null);
            foreach (var b in all) Tick(b, "FixedUpdate");
            foreach (var b in all) Tick(b, "Update");
            while (true)
            {
                var due = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).FirstOrDefault();
                if (due.target == null) break;
                invokes.Remove(due);
                Send(due.target, due.method);
            }
        }

        // The physics reports that a and b touched: OnCollisionEnter2D on every behaviour of each.
        // False when either is not active, as such objects have no contacts.
        public static bool Contact(GameObject a, GameObject b)
        {
            if (!a.activeInHierarchy || !b.activeInHierarchy) return false;
            Collide(a, b);
            Collide(b, a);
            return true;
        }

        static void Collide(GameObject self, GameObject other)
        {
            if (!self.activeInHierarchy) return;
            var collision = new Collision2D(other);
            foreach (var b in self.GetComponents<MonoBehaviour>()) Send(b, "OnCollisionEnter2D", collision);
        }

        internal static void Schedule(MonoBehaviour b, string method, float delay) => invokes.Add((b, method, Time.time + delay));

        internal static void Unschedule(MonoBehaviour b, string method) => invokes.RemoveAll(i => i.target == b && i.method == method);

        internal static void RefreshTree(GameObject o)
        {
            foreach (var b in o.GetComponents<MonoBehaviour>()) Refresh(b);
            foreach (var child in o.transform.children.ToArray()) RefreshTree(child.gameObject);
        }

        // Sends Awake, OnEnable or OnDisable as the behaviour's state now asks.
        internal static void Refresh(MonoBehaviour b)
        {
            if (loading) return;
            if (b.gameObject.activeInHierarchy && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            bool live = b.enabled && b.gameObject.activeInHierarchy;
            if (live == b.live) return;
            b.live = live;
            Send(b, live ? "OnEnable" : "OnDisable");
        }

        static void Tick(MonoBehaviour b, string method)
        {
            if (!b.live) return;
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
            if (method != null) Send(b, method);
        }

        // Calls the message if the behaviour has it; an exception is logged, as Unity does, and the
        // frame goes on.
        static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name} in {b.GetType().Name}.{method}: {e.InnerException.Message}");
            }
        }
    }
}
