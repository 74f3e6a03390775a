// Stand-in for the Unity engine's player loop: the host's handle that runs the frames of the game's scripts.
// It calls Awake/OnEnable/Start/Update/LateUpdate/FixedUpdate, runs Invoke and coroutines in scaled time,
// sends 2D trigger contacts, fires the clip and Spine events the start declares, and swaps scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Timed { public MonoBehaviour owner; public string method; public float at; public Action action; }
        class Clip { public string obj, param, method; public float after; public Action<GameObject> curve; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Timed> invokes = new List<Timed>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static bool makingPrefab, loading;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Clip> clips = new List<Clip>();
        static readonly List<Clip> spineEvents = new List<Clip>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static string pendingScene;
        public static string SceneName { get; private set; }
        public static int FrameCount { get; private set; }
        /// <summary>Every message the stand-ins log (ads, store, analytics, Debug): runs and tests read it.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Echo prints what the stand-ins say as it happens; EchoLogs adds the scripts' Debug.Log lines.</summary>
        public static bool Echo, EchoLogs;

        internal static void Write(string line)
        {
            Log.Add(line);
            if (Echo && (EchoLogs || !line.StartsWith("[log]"))) Console.WriteLine(line.StartsWith("[exception]") ? line.Split('\n')[0] : line);
        }

        // ---- the start's part ----
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void ClipEvent(string objectName, string param, float after, string method)
        {
            ClipEvent(objectName, param, after, go => go.SendMessage(method, null, SendMessageOptions.DontRequireReceiver));
        }
        /// <summary>What a clip's curves set on the object (a child's active flag...), after seconds.</summary>
        public static void ClipEvent(string objectName, string param, float after, Action<GameObject> curve)
        {
            clips.Add(new Clip { obj = objectName, param = param, after = after, curve = curve });
        }
        public static void SpineEvent(string animation, float after, string eventName)
        {
            spineEvents.Add(new Clip { param = animation, after = after, method = eventName });
        }
        /// <summary>Builds a prefab: the objects made inside are kept by the start and get no messages.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool was = makingPrefab;
            makingPrefab = true;
            try { return build(); } finally { makingPrefab = was; }
        }
        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) DestroyNow(g);
            roots.Clear(); pendingDestroy.Clear(); invokes.Clear(); routines.Clear(); contacts.Clear();
            scenes.Clear(); clips.Clear(); spineEvents.Clear(); Log.Clear();
            pendingScene = null; SceneName = null; FrameCount = 0;
            Time.Reset(); Input.Clear(); Application.quit = false; Soomla.Store.SoomlaStore.Initialized = false;
        }
        public static void Start(string scene) { pendingScene = scene; LoadPending(); }
        /// <summary>
        /// Game time advances by the fixed dt on each Step, however long the Step actually takes,
        /// whereas Unity takes Time.deltaTime from the measured frame time.
        /// </summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
        }

        public static void Step(float dt)
        {
            FrameCount++;
            Time.Advance(dt);
            var all = Behaviours();
            foreach (MonoBehaviour b in all)
                if (!b.started && Live(b)) { b.started = true; Call(b, "Start", null); }
            // FixedUpdate runs exactly once per Step with the frame's dt, whereas Unity runs it
            // zero or more times per frame on its own fixed timestep.
            foreach (MonoBehaviour b in all) if (Runs(b)) Call(b, "FixedUpdate", null);
            Physics();
            foreach (MonoBehaviour b in all) if (Runs(b)) Call(b, "Update", null);
            RunTimed();
            RunRoutines();
            foreach (MonoBehaviour b in all) if (Runs(b)) Call(b, "LateUpdate", null);
            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            LoadPending();
            Input.EndFrame();
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }
        static bool Runs(MonoBehaviour b) { return b.started && Live(b); }
        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in AllLive())
                if (g.activeInHierarchy) list.AddRange(g.components.OfType<MonoBehaviour>().Where(b => b.enabled && !b.destroyed));
            return list;
        }

        internal static IEnumerable<GameObject> AllLive()
        {
            var stack = new Stack<GameObject>(roots.ToArray().Reverse());
            while (stack.Count > 0)
            {
                GameObject g = stack.Pop();
                if (g.destroyed || !g.live) continue;
                yield return g;
                for (int i = g.transform.children.Count - 1; i >= 0; i--) stack.Push(g.transform.children[i].gameObject);
            }
        }

        // ---- lifecycle ----
        internal static void Activate(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null)
            {
                if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
                if (b.enabled && !b.destroyed && !b.enabledState && b.gameObject.activeInHierarchy) { b.enabledState = true; Call(b, "OnEnable", null); }
            }
            else if (c is Animator && ((Animator)c).enabled) FireClips(c.gameObject, "");
        }

        static void Deactivate(MonoBehaviour b)
        {
            if (!b.enabledState) return;
            b.enabledState = false;
            Call(b, "OnDisable", null);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed || go.activeInHierarchy != active) continue;
                if (active) Activate(c);
                else if (c is MonoBehaviour)
                {
                    foreach (Coroutine r in routines) if (r.owner == c) r.done = true;
                    Deactivate((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && go.activeInHierarchy == active) ActiveChanged(child.gameObject, active);
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (b is MonoBehaviour) { if (enabled) Activate(b); else Deactivate((MonoBehaviour)b); }
            else if (enabled && b is Animator) FireClips(b.gameObject, "");
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            var go = o as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray()) Remove(c, active);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                go.destroyed = true;
            }
            else if (o is Component)
            {
                var c = (Component)o;
                Remove(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
        }

        static void Remove(Component c, bool active)
        {
            var b = c as MonoBehaviour;
            if (b != null && c.gameObject.live)
            {
                Deactivate(b);
                if (b.awoken) Call(b, "OnDestroy", null);
                invokes.RemoveAll(i => i.owner == b);
                foreach (Coroutine r in routines) if (r.owner == b) r.done = true;
            }
            c.destroyed = true;
        }

        // ---- scenes ----
        static void LoadPending()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            Action build;
            if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
            foreach (GameObject g in roots.ToArray()) if (!g.dontDestroy) DestroyNow(g);
            contacts.Clear();
            SceneName = name;
            Write("[scene] " + name);
            loading = true;
            try { build(); } finally { loading = false; }
            foreach (GameObject g in AllLive().ToList())
                if (g.activeInHierarchy && !g.destroyed)
                    foreach (Component c in g.components.ToArray()) if (!c.destroyed && g.activeInHierarchy) Activate(c);
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type t, string name, bool withArg)
        {
            MethodInfo m;
            var key = (t, name, withArg ? 1 : 0);
            if (methods.TryGetValue(key, out m)) return m;
            for (Type k = t; k != null && m == null; k = k.BaseType)
            {
                var found = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).ToList();
                m = found.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? found.FirstOrDefault();
            }
            return methods[key] = m;
        }

        /// <summary>Calls a message on a component, as SendMessage does; true when the component has it.</summary>
        internal static bool Call(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name, arg != null);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
            object r;
            try { r = m.Invoke(c, args); }
            catch (TargetInvocationException e)
            {
                Write("[exception] " + c.GetType().Name + "." + name + ": " + e.InnerException);
                return true;
            }
            if (r is IEnumerator && c is MonoBehaviour) StartRoutine((MonoBehaviour)c, (IEnumerator)r, name);
            return true;
        }

        // ---- time ----
        internal static void AddInvoke(MonoBehaviour b, string method, float time)
        {
            invokes.Add(new Timed { owner = b, method = method, at = Time.time + time });
        }
        internal static void After(float t, Action a) { invokes.Add(new Timed { at = Time.time + t, action = a }); }

        static void RunTimed()
        {
            foreach (Timed i in invokes.Where(x => x.at <= Time.time + 1e-5f).OrderBy(x => x.at).ToList())
            {
                if (!invokes.Contains(i)) continue;
                invokes.Remove(i);
                if (i.action != null) i.action();
                else if (!i.owner.destroyed && !Call(i.owner, i.method, null))
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string name)
        {
            var c = new Coroutine { routine = e, owner = owner, methodName = name };
            routines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                Write("[exception] coroutine " + c.owner.GetType().Name + ": " + e);
                more = false;
            }
            if (!more) { c.done = true; return; }
            object w = c.routine.Current;
            if (w is WaitForSeconds) w = Time.time + ((WaitForSeconds)w).seconds;
            c.waitFor = w;
        }

        static void RunRoutines()
        {
            foreach (Coroutine c in routines.ToList())
            {
                if (c.done || c.owner.destroyed) continue;
                object w = c.waitFor;
                bool ready = w is float ? Time.time + 1e-5f >= (float)w
                    : w is WWW ? ((WWW)w).Wait()
                    : w is AsyncOperation ? ((AsyncOperation)w).isDone
                    : w is Coroutine ? ((Coroutine)w).done
                    : true;
                if (ready) Advance(c);
            }
            routines.RemoveAll(c => c.done);
        }

        // ---- animation ----
        internal static void FireClips(GameObject go, string param)
        {
            string name = go.name.Replace("(Clone)", "");
            foreach (Clip c in clips.Where(c => c.obj == name && c.param == param).ToList())
                After(c.after, () => { if (go != null) c.curve(go); });
        }

        internal static void FireSpine(SkeletonAnimation sa, string animation, int play)
        {
            foreach (Clip c in spineEvents.Where(c => c.param == animation).ToList())
                After(c.after, () => { if (sa != null && sa.play == play) sa.state.Fire(c.method); });
        }

        // ---- 2D triggers ----
        static void Physics()
        {
            // Every overlapping pair of enabled colliders gets trigger messages, with no check for
            // isTrigger or a Rigidbody2D, whereas Unity sends OnTriggerEnter2D only when at least
            // one collider is a trigger and one of them has a Rigidbody2D.
            var cols = AllLive().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>())
                .Where(c => c.enabled && !c.destroyed).ToList();
            var shapes = cols.Select(c => c.WorldPolygon()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject || a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) continue;
                    if (Overlap(shapes[i], shapes[j])) now.Add((a, b));
                }
            foreach (var p in now.Where(p => !contacts.Contains(p)).ToList()) Contact(p, "OnTriggerEnter2D");
            foreach (var p in contacts.Where(p => !now.Contains(p)).ToList()) Contact(p, "OnTriggerExit2D");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Contact((Collider2D a, Collider2D b) p, string message)
        {
            if (!p.a.destroyed && !p.b.destroyed) p.a.gameObject.SendMessage(message, p.b, SendMessageOptions.DontRequireReceiver);
            if (!p.a.destroyed && !p.b.destroyed) p.b.gameObject.SendMessage(message, p.a, SendMessageOptions.DontRequireReceiver);
        }

        static bool Overlap(Vector2[] a, Vector2[] b) { return !Separated(a, b) && !Separated(b, a); }
        static bool Separated(Vector2[] a, Vector2[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                Vector2 e = a[(i + 1) % a.Length] - a[i], n = new Vector2(-e.y, e.x);
                float amin = float.MaxValue, amax = float.MinValue, bmin = float.MaxValue, bmax = float.MinValue;
                foreach (Vector2 v in a) { float d = v.x * n.x + v.y * n.y; amin = Math.Min(amin, d); amax = Math.Max(amax, d); }
                foreach (Vector2 v in b) { float d = v.x * n.x + v.y * n.y; bmin = Math.Min(bmin, d); bmax = Math.Max(bmax, d); }
                if (amax < bmin || bmax < amin) return true;
            }
            return false;
        }
    }
}
