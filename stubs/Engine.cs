// Stand-in for the Unity engine's player loop: the world of objects, scene loading, the frame
// (Start, Update, coroutines, trigger entries, deferred Destroy) and the host's entry points.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal float until;
            internal int frame;
        }

        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly HashSet<Collider> inside = new HashSet<Collider>();
        internal static bool building;
        internal static string loading;
        static int frameCount;

        /// <summary>Empties the world, for a new start of the program.</summary>
        public static void Reset()
        {
            foreach (var g in all.ToList()) Remove(g);
            doomed.Clear(); routines.Clear(); scenes.Clear(); inside.Clear(); Input.down.Clear(); Input.pressed.Clear();
            loading = null;
            Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0f;
            Application.loadedLevelName = null;
            AudioListener.volume = 1f; AudioListener.pause = false;
            Cursor.visible = true; Cursor.lockState = CursorLockMode.None;
        }

        /// <summary>Registers a scene's layout: build creates its objects, as the scene file would.</summary>
        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

        /// <summary>The host presses a key; it is down in the next frame.</summary>
        public static void Press(KeyCode key) { Input.pressed.Add(key); }

        /// <summary>Replaces the scene now: objects not kept are destroyed, the layout is built and woken,
        /// and every behaviour gets OnLevelWasLoaded.</summary>
        public static void Load(string name)
        {
            loading = null;
            foreach (var g in all.Where(g => g.transform.parent == null && !g.kept).ToList()) Remove(g);
            Application.loadedLevelName = name;
            Time.timeSinceLevelLoad = 0f;
            int first = all.Count;
            building = true;
            try { scenes.First(s => s.name == name).build(); }
            finally { building = false; }
            foreach (var g in all.Skip(first).Where(g => g.transform.parent == null).ToList())
                if (g.active) Notify(g, true);
            int index = scenes.FindIndex(s => s.name == name);
            foreach (var b in Behaviours()) b.Call("OnLevelWasLoaded", index);
        }

        /// <summary>One frame of dt seconds of game time.</summary>
        public static void Frame(float dt)
        {
            frameCount++;
            Time.deltaTime = dt;
            Time.time += dt;
            Time.timeSinceLevelLoad += dt;
            Input.down.UnionWith(Input.pressed);
            Input.pressed.Clear();

            var live = Behaviours();
            foreach (var b in live)
                if (!b.started && b.Live) { b.started = true; b.Call("Start"); }
            foreach (var b in live)
                if (b.Live) b.Call("Update");

            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frameCount && Time.time >= r.until) Step(r);
            }

            var player = Object.FindObjectOfType<CharacterController>();
            if (player && player.enabled)
            {
                // In this stub a trigger fires on distance alone, only against the first enabled
                // CharacterController, and OnTriggerExit is never sent; Unity tests the colliders'
                // real shapes and sends OnTriggerExit when they part.
                foreach (var c in Object.FindObjectsOfType<Collider>().Where(c => c != player && c.enabled))
                {
                    if (Vector3.Distance(c.transform.position, player.transform.position) >= c.radius) inside.Remove(c);
                    else if (inside.Add(c)) c.SendMessage("OnTriggerEnter", player);
                }
            }
            Input.down.Clear();

            while (doomed.Count > 0)
            {
                var o = doomed[0];
                doomed.RemoveAt(0);
                Remove(o);
            }
            if (loading != null) Load(loading);
        }

        internal static List<Behaviour> Behaviours()
        {
            return Components().OfType<Behaviour>().Where(b => b.enabled).ToList();
        }

        internal static IEnumerable<Component> Components()
        {
            return all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
        }

        /// <summary>The object and all below it, parents first.</summary>
        internal static List<GameObject> Tree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
                list.AddRange(list[i].transform.children.Select(t => t.gameObject));
            return list;
        }

        internal static void Notify(GameObject root, bool on)
        {
            if (building) return;
            foreach (var g in Tree(root).Where(g => g.activeInHierarchy))
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                {
                    if (on) b.Wake();
                    else if (b.enabled) b.Call("OnDisable");
                }
        }

        internal static void Remove(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                g.transform.parent = null;
                foreach (var d in Tree(g))
                {
                    d.destroyed = true;
                    d.components.ForEach(c => c.destroyed = true);
                    all.Remove(d);
                }
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static void Run(Routine r)
        {
            routines.Add(r);
            Step(r);
        }

        /// <summary>Ends the owner's coroutines; the frame loop drops them.</summary>
        internal static void Stop(MonoBehaviour owner)
        {
            foreach (var r in routines.Where(r => r.owner == owner)) r.owner = null;
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.steps.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.frame = frameCount;
            // Only WaitForSeconds delays a step here; any other yielded value, including a nested
            // coroutine or IEnumerator, resumes on the next frame, whereas Unity waits for a
            // yielded coroutine to finish.
            r.until = r.steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        /// <summary>Copies a GameObject with its children and components; references into the copied
        /// hierarchy point at the copies. An active copy is woken at once.</summary>
        internal static GameObject Copy(GameObject original, Action<Transform> place)
        {
            var map = new Dictionary<Object, Object>();
            var sources = Tree(original);
            foreach (var s in sources)
            {
                var g = new GameObject(s);
                map[s] = g;
                foreach (var c in s.components)
                {
                    var copy = c.Clone();
                    copy.gameObject = g;
                    if (copy is Behaviour b) b.awoken = b.started = false;
                    if (copy is Transform t) { t.children = new List<Transform>(); g.transform = t; }
                    g.components.Add(copy);
                    map[c] = copy;
                }
            }
            foreach (var s in sources)
            {
                var g = (GameObject)map[s];
                if (s != original) { g.transform.parentField = (Transform)map[s.transform.parent]; g.transform.parentField.children.Add(g.transform); }
                foreach (var c in g.components) Remap(c, map);
                all.Add(g);
            }
            var root = (GameObject)map[original];
            root.name = original.name + "(Clone)";
            root.transform.parentField = null;
            root.transform.position = original.transform.position;
            root.transform.rotation = original.transform.rotation;
            place?.Invoke(root.transform);
            if (root.active) Notify(root, true);
            return root;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    // Only fields that hold an Object or an Object array are remapped to the
                    // copies; Unity also remaps references kept in serialized lists.
                    if (v is Object o && map.TryGetValue(o, out var copy)) f.SetValue(c, copy);
                    else if (v is Object[] arr && arr.Any(e => e != null && map.ContainsKey(e)))
                    {
                        var mapped = (Object[])arr.Clone();
                        for (int i = 0; i < arr.Length; i++)
                            if (arr[i] != null && map.TryGetValue(arr[i], out var e)) mapped[i] = e;
                        f.SetValue(c, mapped);
                    }
                }
        }
    }
}
