// Stand-in for the Unity player loop: the host class that tests and the example drive. It is not
// part of Unity's API and nothing in src/ calls it. Step runs one frame in Unity's order; Reset
// empties the world for the next test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public long frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static double clock, unscaledClock;
        internal static long frame;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>One frame: time, Start, triggers, OnMouseOver, Update, coroutines and Invokes,
        /// LateUpdate, OnGUI, then destroys, a scene load, and the frame's keys cleared.</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            clock += Time.deltaTime;
            unscaledClock += deltaTime;

            foreach (var mb in Live())
                if (!mb.started && mb.enabled)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            // Triggers are checked once per frame here; Unity checks them on each fixed physics
            // step, which can be none or several in one frame.
            if (Physics.autoSimulation) Triggers();
            MouseOver();
            foreach (var mb in Running()) Send(mb, "Update");
            foreach (var c in routines.ToList())
                if (!c.done && c.frame < frame && Ready(c)) Advance(c);
            routines.RemoveAll(c => c.done);
            foreach (var i in invokes.ToList())
                if (i.frame < frame && clock >= i.due - 1e-6)
                {
                    invokes.Remove(i);
                    if (Object.Alive(i.owner)) Send(i.owner, i.method);
                }
            foreach (var mb in Running()) Send(mb, "LateUpdate");
            foreach (var mb in Running()) Send(mb, "OnGUI");

            DestroyQueued();
            Screen.EndOfFrame();
            SceneManager.EndOfFrame();
            Input.EndOfFrame();
        }

        /// <summary>Steps frames until that much game time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            double end = clock + seconds - 1e-6;
            for (int i = 0; clock < end && (Time.timeScale > 0 || i < seconds / deltaTime); i++) Step(deltaTime);
        }

        /// <summary>An empty world: every object gone without messages, scene 0 active, and Time,
        /// Input, Cursor, Screen, QualitySettings and Physics at their defaults. PlayerPrefs stay.</summary>
        public static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            touching.Clear();
            clock = unscaledClock = 0;
            frame = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Physics.autoSimulation = true;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Input.Reset();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Screen.Reset();
            QualitySettings.Reset();
            SceneManager.Reset();
        }

        static IEnumerable<MonoBehaviour> Live() =>
            behaviours.ToList().Where(mb => !mb.destroyed && mb.gameObject.activeInHierarchy);

        static IEnumerable<MonoBehaviour> Running() => Live().Where(mb => mb.started && mb.enabled);

        internal static IEnumerable<Component> ActiveComponents() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components);

        /// <summary>Calls a message by name, public or not; an IEnumerator result runs as a coroutine.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            var key = (mb.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = mb.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[key] = method;
            }
            if (method == null) return;
            // Any message's IEnumerator result starts a coroutine here; Unity allows this for
            // Start but rejects Update written as a coroutine.
            if (method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine) mb.StartCoroutine(routine);
        }

        internal static void Advance(Coroutine c)
        {
            if (c.routine.MoveNext())
            {
                c.waitFor = c.routine.Current;
                c.frame = frame;
                c.since = clock;
            }
            else c.done = true;
        }

        static bool Ready(Coroutine c)
        {
            if (!Object.Alive(c.owner) || !c.owner.gameObject.activeInHierarchy)
            {
                c.done = true;
                return false;
            }
            return c.waitFor switch
            {
                WaitForSeconds w => clock >= c.since + w.seconds - 1e-6,
                WaitUntil u => u.predicate(),
                _ => true,
            };
        }

        /// <summary>Runs a change of parent or active flag, then sends OnEnable or OnDisable to the
        /// enabled behaviours whose object changed state, and stops the coroutines of those that went
        /// inactive.</summary>
        internal static void ChangeActivity(GameObject root, Action change)
        {
            var before = root.transform.SelfAndDescendants().Select(t => (go: t.gameObject, was: t.gameObject.activeInHierarchy)).ToList();
            change();
            foreach (var (go, was) in before)
            {
                bool now = go.activeInHierarchy;
                if (was == now) continue;
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.enabled) Send(mb, now ? "OnEnable" : "OnDisable");
                    if (!now) mb.StopAllCoroutines();
                }
            }
        }

        static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
            {
                var target = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (!Object.Alive(target)) continue;
                // Destroying a Transform removes its whole GameObject here; Unity refuses to
                // destroy a Transform and logs an error.
                if (target is Component c && !(c is Transform))
                {
                    Retire(c);
                    c.gameObject.components.Remove(c);
                }
                else
                {
                    var go = target as GameObject ?? ((Component)target).gameObject;
                    var all = go.transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
                    foreach (var g in all)
                        foreach (var comp in g.components.ToList()) Retire(comp);
                    go.transform.parent?.children.Remove(go.transform);
                    foreach (var g in all)
                    {
                        g.destroyed = true;
                        objects.Remove(g);
                    }
                }
            }
        }

        static void Retire(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                // OnDestroy is sent here even to a behaviour whose object was never active; Unity
                // sends it only to objects that were active at some point.
                Send(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        /// <summary>Destroys the scene's root objects that DontDestroyOnLoad does not keep.</summary>
        internal static void UnloadScene()
        {
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) Object.Destroy(go);
            DestroyQueued();
        }

        static void Triggers()
        {
            var colliders = ActiveComponents().OfType<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any overlapping pair with a trigger counts here; Unity sends trigger
                    // messages only when at least one of the two has a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.WorldBounds().Overlaps(b.WorldBounds()))
                        now.Add((a, b));
                }
            foreach (var pair in now) Message(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p) && Usable(p.Item1) && Usable(p.Item2)).ToList())
                Message(pair, "OnTriggerExit");
            touching = now;
        }

        static bool Usable(Collider c) => Object.Alive(c) && c.enabled && c.gameObject.activeInHierarchy;

        static void Message((Collider a, Collider b) pair, string message)
        {
            foreach (var mb in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(mb, message, pair.b);
            foreach (var mb in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(mb, message, pair.a);
        }

        /// <summary>
        /// Only OnMouseOver is sent here; Unity also sends OnMouseEnter, OnMouseExit and the mouse
        /// button messages.
        /// </summary>
        static void MouseOver()
        {
            var cam = Camera.main;
            if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out var hit))
                foreach (var mb in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(mb, "OnMouseOver");
        }
    }
}
