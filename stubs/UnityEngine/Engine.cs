// Stands in for the Unity engine (not the real one): the host's frame loop, object lifetime, timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public static float frameStep = 0.02f;
        public static readonly List<string> log = new List<string>();
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static double clock;
        static int frameCount;
        static long order;
        const double Epsilon = 1e-4;

        // An Invoke (method set) or a coroutine (routine set).
        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
            public float rate;
            public long order;
            public int lastFrame = -1;
            public bool dead;
        }

        static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<Timer> coroutines = new List<Timer>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Log(string line)
        {
            log.Add(line);
        }

        // Start (once), FixedUpdate, Update on enabled scripts of active objects; then due Invokes and coroutines.
        public static void Frame()
        {
            frameCount++;
            // A fixed step times `timeScale`, where Unity measures each frame's real duration.
            Time.deltaTime = frameStep * Time.timeScale;
            clock += Time.deltaTime;
            Component[] snapshot = components.ToArray();
            foreach (Component c in snapshot)
            {
                if (IsLive(c) && !c.started)
                {
                    c.started = true;
                    Call(c, "Start", false);
                }
            }
            foreach (Component c in snapshot)
            {
                if (IsLive(c) && c.started)
                {
                    // Runs exactly once a frame here, where Unity runs `FixedUpdate` zero or more
                    // times a frame on its fixed timestep.
                    Call(c, "FixedUpdate", false);
                }
            }
            foreach (Component c in snapshot)
            {
                if (IsLive(c) && c.started)
                {
                    Call(c, "Update", false);
                }
            }
            // Invokes and coroutines follow `Update` and no `LateUpdate` is ever called; Unity
            // calls `LateUpdate` after them.
            RunInvokes();
            RunCoroutines();
            Input.keysDown.Clear();
            Input.mouseUp.Clear();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / frameStep - 1e-3);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        // Ends every object (no OnDestroy) and clears prefs, log, input, quit, level name and time.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            objects.Clear();
            components.Clear();
            invokes.Clear();
            coroutines.Clear();
            PlayerPrefs.values.Clear();
            log.Clear();
            Input.keysDown.Clear();
            Input.mouseUp.Clear();
            Input.mousePosition = Vector3.zero;
            quit = false;
            Application.loadedLevelName = "Main";
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            clock = 0;
            frameCount = 0;
        }

        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        public static void ReleaseMouse(int button)
        {
            Input.mouseUp.Add(button);
        }

        static bool IsLive(Component c)
        {
            return c is MonoBehaviour b && !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        // Awake, once, for the components of go and its children that are now active in hierarchy.
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (!c.awoken && !c.destroyed)
                {
                    c.awoken = true;
                    // Only `Awake` runs here; Unity also calls `OnEnable` on enabled scripts right
                    // after `Awake`.
                    Call(c, "Awake", false);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        internal static void DestroyObject(GameObject go)
        {
            if (!go || go.dying)
            {
                return;
            }
            List<GameObject> all = new List<GameObject>();
            Collect(go, all);
            foreach (GameObject g in all)
            {
                g.dying = true;
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c.awoken && !c.destroyed)
                    {
                        Call(c, "OnDestroy", false);
                    }
                }
            }
            if (go.transform.parentTransform != null)
            {
                go.transform.parentTransform.children.Remove(go.transform);
            }
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    components.Remove(c);
                }
            }
            EndTimers();
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, all);
            }
        }

        // A component alone; a Transform cannot be destroyed.
        internal static void DestroyComponent(Component c)
        {
            if (!c || c is Transform)
            {
                return;
            }
            if (c.awoken)
            {
                Call(c, "OnDestroy", false);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            components.Remove(c);
            EndTimers();
        }

        static void EndTimers()
        {
            foreach (Timer t in invokes)
            {
                t.dead |= t.owner.destroyed;
            }
            foreach (Timer t in coroutines)
            {
                t.dead |= t.owner.destroyed;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            if (owner)
            {
                invokes.Add(new Timer { owner = owner, method = method, due = clock + time, rate = rate, order = order++ });
            }
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            foreach (Timer t in invokes)
            {
                if (t.owner == owner && (method == null || t.method == method))
                {
                    t.dead = true;
                }
            }
        }

        // Due Invokes in due-time order, each at most once a frame (a repeat falls due again rate later).
        static void RunInvokes()
        {
            while (true)
            {
                Timer next = null;
                foreach (Timer t in invokes)
                {
                    if (!t.dead && t.lastFrame != frameCount && t.due <= clock + Epsilon
                        && (next == null || t.due < next.due || (t.due == next.due && t.order < next.order)))
                    {
                        next = t;
                    }
                }
                if (next == null)
                {
                    break;
                }
                next.lastFrame = frameCount;
                if (next.rate < 0f)
                {
                    next.dead = true;
                }
                else
                {
                    next.due += next.rate;
                }
                Call(next.owner, next.method, true);
            }
            invokes.RemoveAll(t => t.dead);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Timer t = new Timer { owner = owner, routine = routine, order = order++ };
            coroutines.Add(t);
            Step(t);
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Timer t in coroutines)
            {
                t.dead |= t.owner == owner;
            }
        }

        // Deactivating an object ends the coroutines of its scripts.
        internal static void StopInactiveCoroutines()
        {
            foreach (Timer t in coroutines)
            {
                t.dead |= !t.owner.gameObject.activeInHierarchy;
            }
        }

        static void RunCoroutines()
        {
            foreach (Timer t in coroutines.ToArray())
            {
                if (!t.dead && t.lastFrame != frameCount && t.due <= clock + Epsilon)
                {
                    Step(t);
                }
            }
            coroutines.RemoveAll(t => t.dead);
        }

        // Runs the routine to its next yield: WaitForSeconds waits on the scaled clock, anything else a frame.
        static void Step(Timer t)
        {
            t.lastFrame = frameCount;
            bool more;
            try
            {
                more = t.routine.MoveNext();
            }
            catch
            {
                t.dead = true;
                throw;
            }
            if (!more)
            {
                t.dead = true;
                return;
            }
            // Yielding a `Coroutine` or a nested `IEnumerator` waits only one frame here; Unity
            // waits until that coroutine finishes.
            t.due = t.routine.Current is WaitForSeconds w ? clock + w.seconds : clock;
        }

        // A parameterless method found by name, private and base-class ones too.
        static void Call(Component c, string method, bool complain)
        {
            MethodInfo m = FindMethod(c.GetType(), method);
            if (m != null)
            {
                // A `Start` or other message declared as `IEnumerator` is called but its
                // enumerator is dropped, so its body never runs; Unity runs such a `Start` as a
                // coroutine.
                Invoke(m, c, null);
            }
            else if (complain)
            {
                Log("Trying to Invoke method: " + c.GetType().Name + "." + method + " couldn't be called.");
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            (Type, string) key = (type, name);
            if (methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == 0)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        // A script's exception comes out as itself, not wrapped by reflection.
        static void Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // The exception leaves `Frame` and the rest of that frame is skipped; Unity logs a
                // script's exception and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
