// Engine stand-in: the frame loop, scene loading, coroutines and contacts of the game engine, which
// is not in the project. host/ drives it: it hands in the scene table and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by this fixed sixtieth of a second, whereas Unity's deltaTime
        /// follows the real length of each frame.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        internal static List<GameObject> objects = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();
        static List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
        static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();
        static bool building;
        static int frame, stamp;

        /// <summary>Builds scene n: the host's scene table.</summary>
        public static Action<int> sceneBuilder;
        /// <summary>Set by Application.Quit: the run ends.</summary>
        public static bool quit;

        class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public int frame, stamp;
            public float until = -1;
            public bool endOfFrame, done;
        }

        /// <summary>Forgets every object and all engine state, reading the preferences from prefsPath.</summary>
        public static void Reset(string prefsPath)
        {
            foreach (GameObject o in objects.ToList()) DestroyNow(o);
            routines.Clear(); timedDestroys.Clear(); contacts.Clear();
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0; Time.timeScale = 1;
            Input.Clear();
            PlayerPrefs.Load(prefsPath);
            Application.pendingLevel = -1; Application.isLoadingLevel = false;
            Social.Active = null;
            GUI.drawn.Clear();
            quit = false;
        }

        /// <summary>Every object not kept by DontDestroyOnLoad goes, then scene n is built and woken.</summary>
        public static void LoadScene(int n)
        {
            foreach (GameObject o in objects.ToList()) if (!o.keep) DestroyNow(o);
            int first = objects.Count;
            building = true;
            try { sceneBuilder(n); } finally { building = false; }
            Application.loadedLevel = n;
            Application.isLoadingLevel = false;
            foreach (GameObject o in objects.Skip(first).ToList()) Activated(o);
        }

        /// <summary>One frame: contacts, Start, Update, coroutines, sound, OnGUI, end of frame, destroys, level load.</summary>
        public static void Frame()
        {
            frame++;
            Time.realtimeSinceStartup += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Contacts();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Alive(b)) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Alive(b)) b.Call("Update");
            Resume(false);
            foreach (GameObject o in objects.Where(o => o.activeSelf).ToList())
                foreach (AudioSource a in o.components.OfType<AudioSource>()) a.Advance(Time.deltaTime);
            GUI.drawn.Clear();
            foreach (MonoBehaviour b in Behaviours())
                if (Alive(b)) b.Call("OnGUI");
            Resume(true);
            foreach (var d in timedDestroys.Where(d => d.Value <= Time.time).ToList())
            {
                timedDestroys.Remove(d);
                DestroyNow(d.Key);
            }
            if (Application.pendingLevel >= 0)
            {
                int n = Application.pendingLevel;
                Application.pendingLevel = -1;
                LoadScene(n);
            }
            Input.NextFrame();
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Alive(MonoBehaviour b) => b && b.enabled && b.gameObject.activeSelf && !b.gameObject.destroyed;

        internal static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

        /// <summary>Awake once (after the scene is built), then OnEnable, for each script of an active object.</summary>
        internal static void Activated(GameObject go)
        {
            if (!go.activeSelf || go.destroyed) return;
            foreach (Component c in go.components.ToList()) Wake(c);
        }

        internal static void Wake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (building || b == null || !b.gameObject.activeSelf) return;
            if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
            if (b.enabled && b) b.Call("OnEnable");
        }

        /// <summary>The object's coroutines end.</summary>
        internal static void Deactivated(GameObject go)
        {
            // Deactivation only ends coroutines here, and no OnDisable is called. Unity calls
            // OnDisable on the scripts of an object that is deactivated.
            foreach (Routine r in routines) if (r.owner.gameObject == go) r.done = true;
        }

        internal static void Destroy(Object o, float t) => timedDestroys.Add(new KeyValuePair<Object, float>(o, Time.time + t));

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            // No OnDisable or OnDestroy is called on the destroyed scripts, unlike Unity, which
            // calls both when an object or component is destroyed.
            o.destroyed = true;
            if (o is GameObject go)
            {
                foreach (Component c in go.components) c.destroyed = true;
                objects.Remove(go);
                Deactivated(go);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                foreach (Routine r in routines) if (r.owner == c) r.done = true;
            }
        }

        /// <summary>A copy of the object with copies of its components, not yet woken.</summary>
        internal static GameObject Copy(GameObject source)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component k = (Component)c.Clone();
                k.gameObject = copy;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(k);
            }
            copy.activeSelf = source.activeSelf;
            return copy;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            Routine r = new Routine { owner = owner };
            r.stack.Push(e);
            routines.Add(r);
            Step(r);
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds game time,
        /// WaitForEndOfFrame the end of the frame, and a nested IEnumerator runs to its end first.</summary>
        static void Step(Routine r)
        {
            while (!r.done)
            {
                if (r.stack.Count == 0) { r.done = true; return; }
                IEnumerator top = r.stack.Peek();
                if (!top.MoveNext()) { r.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.frame = frame;
                r.stamp = ++stamp;
                r.endOfFrame = y is WaitForEndOfFrame;
                r.until = y is WaitForSeconds w ? Time.time + w.seconds : -1;
                return;
            }
        }

        static void Resume(bool endOfFrame)
        {
            int mark = stamp;
            foreach (Routine r in routines.ToList())
            {
                if (r.done || !r.owner.gameObject.activeSelf || !r.owner) continue;
                bool ready = endOfFrame
                    ? r.endOfFrame && r.stamp <= mark
                    : !r.endOfFrame && r.frame < frame && Time.time >= r.until;
                if (ready) { r.endOfFrame = false; Step(r); }
            }
            routines.RemoveAll(r => r.done || !r.owner);
        }

        /// <summary>Two active objects with a Collider within one unit get OnCollisionEnter once per contact.</summary>
        static void Contacts()
        {
            List<GameObject> bodies = objects.Where(o => o.activeSelf && o.GetComponent<Collider>() != null).ToList();
            HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < bodies.Count; i++)
                for (int j = i + 1; j < bodies.Count; j++)
                {
                    GameObject a = bodies[i], b = bodies[j];
                    // Contact is judged only by the distance between transform positions, whatever
                    // the collider's shape or size and with no Rigidbody needed. Unity's physics
                    // sends OnCollisionEnter from collider geometry, and only when a Rigidbody is
                    // involved.
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= 1f) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    Collide(a, b);
                    Collide(b, a);
                }
            contacts = now;
        }

        static void Collide(GameObject self, GameObject other)
        {
            if (!self.activeSelf || !other) return;
            Collision hit = new Collision { collider = other.GetComponent<Collider>() };
            foreach (MonoBehaviour b in self.components.OfType<MonoBehaviour>().ToList()) b.Call("OnCollisionEnter", hit);
        }

        /// <summary>The active objects, for the host's `look`.</summary>
        public static IEnumerable<GameObject> ActiveObjects => objects.Where(o => o.activeSelf).ToList();
    }
}
