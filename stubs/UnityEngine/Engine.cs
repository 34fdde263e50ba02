// Stand-in for the Unity player loop (no Unity counterpart by this name): it keeps every live object,
// runs the script lifecycle by reflection, the game clock, coroutines, Invoke, deferred Destroy,
// cloning for Instantiate and scene reloads. Headless; driven by Frame()/RunFor().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> comps = new List<Component>();
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static List<GameObject> loadedObjects = new List<GameObject>();
        static List<Component> loadedComps = new List<Component>();
        static bool loading;
        static int building;
        static bool reloadRequested;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        const double Eps = 1e-6;
        static readonly MainThreadContext mainThread = new MainThreadContext();

        internal static double now, levelStart, deltaTime = 1.0 / 30;
        internal static int frameCount;

        public static event Action Tick;
        public static Action SceneBuilder;
        public static bool QuitRequested { get; internal set; }

        public static IEnumerable<GameObject> AllGameObjects
        {
            get
            {
                var list = new List<GameObject>();
                foreach (var g in objects) if (!g.destroyed) list.Add(g);
                return list;
            }
        }

        // ---- registration -------------------------------------------------------------------
        internal static void Register(GameObject g)
        {
            objects.Add(g);
            if (loading) loadedObjects.Add(g);
        }
        internal static void Attach(GameObject g, Component c)
        {
            c.go = g;
            g.components.Add(c);
            comps.Add(c);
            if (c is MonoBehaviour mb) scripts.Add(mb);
            if (loading) loadedComps.Add(c);
        }
        internal static void Replace(Component old, Component n)
        {
            int i = comps.IndexOf(old);
            if (i >= 0) comps[i] = n; else comps.Add(n);
            i = loadedComps.IndexOf(old);
            if (i >= 0) loadedComps[i] = n;
        }
        internal static List<GameObject> Tree(GameObject root)
        {
            var list = new List<GameObject>();
            AddTree(root.tr, list);
            return list;
        }
        static void AddTree(Transform t, List<GameObject> list)
        {
            list.Add(t.go);
            foreach (var c in t.children) AddTree(c, list);
        }
        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (type == typeof(GameObject))
            {
                foreach (var g in AllGameObjects) if (g.activeInHierarchy) yield return g;
                yield break;
            }
            foreach (var c in comps.ToArray())
                if (!c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy) yield return c;
        }

        // ---- lifecycle ------------------------------------------------------------------------
        sealed class Hooks
        {
            public MethodInfo Awake, OnEnable, OnDisable, Start, Update, FixedUpdate, OnDestroy, PauseBool, Pause, Quit, MouseDown;
        }
        static readonly Dictionary<Type, Hooks> hooks = new Dictionary<Type, Hooks>();
        static readonly Dictionary<(Type, string), MethodInfo> named = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo Lookup(Type t, string name, params Type[] args)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                var m = t.GetMethod(name, Declared, null, args, null);
                if (m != null) return m;
            }
            return null;
        }
        static Hooks HooksOf(Behaviour b)
        {
            return (Hooks)(b.hooks ?? (b.hooks = HooksOf(b.GetType())));
        }
        static Hooks HooksOf(Type t)
        {
            Hooks h;
            if (hooks.TryGetValue(t, out h)) return h;
            h = new Hooks
            {
                Awake = Lookup(t, "Awake"), OnEnable = Lookup(t, "OnEnable"), OnDisable = Lookup(t, "OnDisable"),
                Start = Lookup(t, "Start"), Update = Lookup(t, "Update"), FixedUpdate = Lookup(t, "FixedUpdate"),
                OnDestroy = Lookup(t, "OnDestroy"), PauseBool = Lookup(t, "OnApplicationPause", typeof(bool)),
                Pause = Lookup(t, "OnApplicationPause"), Quit = Lookup(t, "OnApplicationQuit"), MouseDown = Lookup(t, "OnMouseDown"),
            };
            hooks[t] = h;
            return h;
        }
        // A method found by name for Invoke / StartCoroutine(string): no parameters, or one when argCount is 1.
        internal static MethodInfo Named(Type type, string name, int argCount)
        {
            MethodInfo m;
            if (named.TryGetValue((type, name + "/" + argCount), out m)) return m;
            for (var t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var x in t.GetMethods(Declared))
                    if (x.Name == name && x.GetParameters().Length == argCount && !x.IsGenericMethodDefinition) { m = x; break; }
            named[(type, name + "/" + argCount)] = m;
            return m;
        }

        internal static object Call(Behaviour b, MethodInfo m, params object[] args)
        {
            if (m == null) return null;
            try
            {
                var r = m.Invoke(b, args.Length == 0 ? null : args);
                var e = r as IEnumerator;
                var mb = b as MonoBehaviour;
                if (e != null && mb != null && m.ReturnType == typeof(IEnumerator)) mb.StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            return null;
        }

        static bool Alive(Component c) { return !c.destroyed && c.go != null && !c.go.destroyed; }

        // Brings a behaviour's Awake / OnEnable / OnDisable in line with its object's activation.
        internal static void UpdateState(Component c)
        {
            var b = c as Behaviour;
            if (b == null || loading || building > 0 || b.destroyed) return;
            var h = HooksOf(b);
            if (!b.awoken && b.go.activeInHierarchy)
            {
                b.awoken = true;
                Call(b, h.Awake);
            }
            if (b.destroyed) return;
            bool goActive = b.go.activeInHierarchy;
            bool run = goActive && b.enabledFlag && b.awoken;
            if (run != b.running)
            {
                b.running = run;
                Call(b, run ? h.OnEnable : h.OnDisable);
            }
            if (!goActive && b is MonoBehaviour mb) StopAll(mb);
        }
        internal static void UpdateTree(GameObject g)
        {
            if (loading || building > 0) return;
            foreach (var n in Tree(g))
                foreach (var c in n.components.ToArray()) UpdateState(c);
        }

        public static void BeginSceneLoad()
        {
            UseMainThreadContext();
            if (loading) return;
            loading = true;
            loadedObjects = new List<GameObject>();
            loadedComps = new List<Component>();
            levelStart = now;
        }
        public static void EndSceneLoad()
        {
            if (!loading) return;
            var gos = new List<GameObject>();
            foreach (var g in loadedObjects) if (!g.destroyed) gos.Add(g);
            try { SceneWiring.Fill(gos); }
            catch (Exception e) { Debug.LogException(e); }
            loading = false;
            var cs = loadedComps;
            loadedObjects = new List<GameObject>();
            loadedComps = new List<Component>();
            foreach (var c in cs) if (Alive(c)) UpdateState(c);
        }

        // ---- the frame ----------------------------------------------------------------------
        public static void Frame()
        {
            UseMainThreadContext();
            // The clock moves by a fixed 1/targetFrameRate per frame (1/30 when none is set), not
            // by measured wall time as Unity's deltaTime does; at a target of 60 each Frame adds
            // about 0.0167 s.
            int fps = Application.targetFrameRate <= 0 ? 30 : Application.targetFrameRate;
            deltaTime = 1.0 / fps;
            now += deltaTime;
            frameCount++;
            Input.BeginFrame();

            var snap = scripts.ToArray();
            foreach (var b in snap)
                if (b.running && !b.started && Alive(b)) { b.started = true; Call(b, HooksOf(b).Start); }
            // FixedUpdate runs exactly once per frame, after all pending Starts and before Update,
            // whereas Unity runs it zero or more times per frame on its fixed timestep; this loop
            // calls no LateUpdate.
            foreach (var b in snap)
                if (b.running && b.started && Alive(b)) Call(b, HooksOf(b).FixedUpdate);
            foreach (var b in snap)
                if (b.running && b.started && Alive(b)) Call(b, HooksOf(b).Update);
            mainThread.RunPosted();

            Fall();
            RunInvokes();
            RunCoroutines(false);
            if (Tick != null)
                foreach (Action a in Tick.GetInvocationList())
                {
                    try { a(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            RunCoroutines(true);
            // Deferred destroys run after the end-of-frame coroutines, so those still see objects
            // destroyed this frame; Unity destroys them before rendering, and so before
            // WaitForEndOfFrame resumes.
            RunDestroys();
            if (reloadRequested) Reload();
            objects.RemoveAll(g => g.destroyed);
            comps.RemoveAll(c => c.destroyed);
            scripts.RemoveAll(c => c.destroyed);
        }

        // As Unity's main thread, the thread that runs the frames has a synchronization context
        // (UnitySynchronizationContext): what is posted to it runs after the next frame's Update, so
        // a TaskScheduler made from it runs a task's continuation there. A context the host already
        // set (a test runner's) is kept.
        static void UseMainThreadContext()
        {
            if (SynchronizationContext.Current == null) SynchronizationContext.SetSynchronizationContext(mainThread);
        }

        sealed class MainThreadContext : SynchronizationContext
        {
            readonly Queue<KeyValuePair<SendOrPostCallback, object>> posted = new Queue<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (posted) posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }

            internal void Clear()
            {
                lock (posted) posted.Clear();
            }

            internal void RunPosted()
            {
                KeyValuePair<SendOrPostCallback, object>[] now;
                lock (posted) { now = posted.ToArray(); posted.Clear(); }
                foreach (var p in now)
                {
                    try { p.Key(p.Value); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }

        // The only physics: a body with gravity falls, without collisions (the cut-off pieces of a slab).
        static void Fall()
        {
            float dt = (float)deltaTime;
            foreach (var c in comps.ToArray())
                if (c is Rigidbody rb && Alive(rb) && !rb.isKinematic && rb.gameObject.activeInHierarchy)
                {
                    if (rb.useGravity) rb.velocity += new Vector3(0f, -9.81f, 0f) * dt;
                    // Drag and angular velocity are not applied, unlike Unity's physics.
                    rb.transform.position += rb.velocity * dt;
                }
        }

        public static void RunFor(float seconds)
        {
            double end = now + seconds;
            while (now < end - Eps) Frame();
        }

        public static void SendMouseDown(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return;
            // OnMouseDown goes straight to the object's scripts; Unity sends it only after a mouse
            // press over the object's collider.
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && Alive(mb)) Call(mb, HooksOf(mb).MouseDown);
        }

        public static void Quit()
        {
            var live = new List<MonoBehaviour>();
            foreach (var mb in scripts.ToArray()) if (Alive(mb) && mb.running) live.Add(mb);
            foreach (var b in live)
            {
                var h = HooksOf(b);
                if (h.PauseBool != null) Call(b, h.PauseBool, true); else Call(b, h.Pause);
            }
            foreach (var b in live) if (Alive(b)) Call(b, HooksOf(b).Quit);
            PlayerPrefs.Save();
        }

        public static void Reset()
        {
            // The world ends as a scene unloads: OnDisable/OnDestroy run, so scripts drop their
            // subscriptions to the SDKs' static events (store, ads, sign-in) before the next world.
            foreach (var g in objects.ToArray())
                if (!g.destroyed) foreach (var c in g.components.ToArray()) EndBehaviour(c);
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); comps.Clear(); scripts.Clear();
            loadedObjects.Clear(); loadedComps.Clear();
            loading = false; building = 0; reloadRequested = false; QuitRequested = false;
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); mainThread.Clear();
            now = 0; levelStart = 0; frameCount = 0;
            Input.Reset();
        }

        internal static void RequestReload() { reloadRequested = true; }
        static void Reload()
        {
            reloadRequested = false;
            foreach (var g in objects.ToArray()) if (!g.destroyed && g.tr.parentTr == null) DestroyNow(g, true);
            pendingDestroy.Clear();
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear(); invokes.Clear();
            levelStart = now;
            if (SceneBuilder == null) { Debug.LogWarning("Engine.SceneBuilder is not set; the scene stays empty."); return; }
            BeginSceneLoad();
            try { SceneBuilder(); }
            catch (Exception e) { Debug.LogException(e); }
            EndSceneLoad();
        }

        // ---- destroy ----------------------------------------------------------------------------
        internal static void DeferDestroy(Object o, float t) { pendingDestroy.Add(new KeyValuePair<Object, double>(o, now + t)); }
        static void RunDestroys()
        {
            var due = new List<Object>();
            pendingDestroy.RemoveAll(p =>
            {
                if (p.Value > now + Eps && !p.Key.destroyed) return false;
                due.Add(p.Key);
                return true;
            });
            foreach (var o in due) DestroyNow(o, true);
        }
        internal static void DestroyNow(Object o, bool callbacks)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                var tree = Tree(g);
                if (callbacks)
                    foreach (var n in tree)
                        foreach (var c in n.components.ToArray()) EndBehaviour(c);
                foreach (var n in tree)
                {
                    n.destroyed = true;
                    foreach (var c in n.components) { c.destroyed = true; if (c is MonoBehaviour mb) Forget(mb); }
                }
                if (g.tr.parentTr != null) g.tr.parentTr.children.Remove(g.tr);
                g.tr.parentTr = null;
            }
            else if (o is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (o is Component c)
            {
                if (callbacks) EndBehaviour(c);
                c.destroyed = true;
                if (c is MonoBehaviour mb) Forget(mb);
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }
        static void EndBehaviour(Component c)
        {
            var b = c as Behaviour;
            if (b == null || b.destroyed) return;
            var h = HooksOf(b);
            if (b.running) { b.running = false; Call(b, h.OnDisable); }
            if (b.awoken) { b.awoken = false; Call(b, h.OnDestroy); }
        }
        static void Forget(MonoBehaviour mb)
        {
            StopAll(mb);
            CancelInvoke(mb, null);
        }

        // ---- coroutines ---------------------------------------------------------------------
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!Alive(owner) || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, method = method };
            coroutines.Add(co);
            Step(co);
            return co;
        }
        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (co.done) return;
            if (!more) { co.done = true; return; }
            var y = co.routine.Current;
            co.yieldFrame = frameCount;
            co.resumeAt = double.NegativeInfinity;
            co.endOfFrame = false;
            co.waitFor = null;
            // Any other yielded value (null, WaitForFixedUpdate, AsyncOperation, WWW) resumes on
            // the next frame, whereas Unity waits for the fixed step or for the operation to
            // finish.
            if (y is WaitForSeconds w) co.resumeAt = now + w.seconds;
            else if (y is WaitForEndOfFrame) co.endOfFrame = true;
            else if (y is Coroutine other) co.waitFor = other;
            else if (y is IEnumerator nested) co.waitFor = StartRoutine(co.owner, nested, null);
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!Alive(co.owner)) { co.done = true; continue; }
                if (co.endOfFrame != endOfFrame) continue;
                bool due = endOfFrame
                    || (co.waitFor != null ? co.waitFor.done
                        : frameCount > co.yieldFrame && now >= co.resumeAt - Eps);
                if (due) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
        internal static void StopRoutines(MonoBehaviour owner, Coroutine co, IEnumerator routine, string method)
        {
            foreach (var c in coroutines)
            {
                if (co != null) { if (ReferenceEquals(c, co)) c.done = true; continue; }
                if (ReferenceEquals(c.owner, owner) && ((routine != null && ReferenceEquals(c.routine, routine)) || (method != null && c.method == method)))
                    c.done = true;
            }
        }
        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in coroutines) if (ReferenceEquals(c.owner, owner)) c.done = true;
        }

        // ---- Invoke -------------------------------------------------------------------------
        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string name;
            public double due, repeat;
            public bool cancelled;
        }
        internal static void Invoke(MonoBehaviour owner, string name, float delay, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, name = name, due = now + delay, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            foreach (var i in invokes)
                if (ReferenceEquals(i.owner, owner) && (name == null || i.name == name)) i.cancelled = true;
            invokes.RemoveAll(i => i.cancelled);
        }
        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.cancelled) continue;
                if (!Alive(i.owner)) { i.cancelled = true; continue; }
                if (now < i.due - Eps) continue;
                var m = Named(i.owner.GetType(), i.name, 0);
                if (i.repeat > 0) i.due += i.repeat; else i.cancelled = true;
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
                    i.cancelled = true;
                    continue;
                }
                Call(i.owner, m);
            }
            invokes.RemoveAll(i => i.cancelled);
        }

        // ---- Instantiate --------------------------------------------------------------------
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcRoot = original as GameObject ?? (original as Component)?.go;
            if (srcRoot == null) return original.CloneAsset();

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = null;
            building++;
            try
            {
                foreach (var s in Tree(srcRoot))
                {
                    var d = new GameObject(s.name);
                    d.activeFlag = s.activeFlag;
                    d.tag = s.tag;
                    d.layer = s.layer;
                    if (s.tr is RectTransform) d.tr.ReplaceWith(new RectTransform());
                    d.tr.CopyLocal(s.tr);
                    map[s] = d;
                    map[s.tr] = d.tr;
                    pairs.Add(new KeyValuePair<Component, Component>(s.tr, d.tr));
                    if (root == null) root = d;
                    else
                    {
                        var p = (Transform)map[s.tr.parentTr];
                        d.tr.parentTr = p;
                        p.children.Add(d.tr);
                    }
                    foreach (var c in s.components.ToArray())
                    {
                        if (c is Transform || c.destroyed) continue;
                        var dc = (Component)Activator.CreateInstance(c.GetType(), true);
                        Attach(d, dc);
                        if (c is Behaviour cb) ((Behaviour)dc).enabledFlag = cb.enabledFlag;
                        map[c] = dc;
                        pairs.Add(new KeyValuePair<Component, Component>(c, dc));
                    }
                }
                root.name = srcRoot.name + "(Clone)";
                foreach (var p in pairs) { CopyFields(p.Key, p.Value, map, 0); p.Value.AfterClone(); }
                if (parent != null)
                {
                    root.tr.parentTr = parent;
                    parent.children.Add(root.tr);
                }
                else
                {
                    root.tr.localPosition = srcRoot.tr.position;
                    root.tr.localRotation = srcRoot.tr.rotation;
                }
                if (pos.HasValue) root.tr.position = pos.Value;
                if (rot.HasValue) root.tr.rotation = rot.Value;
            }
            finally { building--; }
            UpdateTree(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }
        static bool IsEngineType(Type t)
        {
            var ns = t.Namespace ?? "";
            return ns == "UnityEngine" || ns.StartsWith("UnityEngine.");
        }
        static readonly object Skip = new object();

        // Unity copies serialized fields (public ones) of scripts; the engine's own components keep all their data.
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (var t = src.GetType(); t != null && !IsEngineBase(t) && t != typeof(object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (var f in t.GetFields(Declared))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    // Only public fields of scripts are copied here; Unity also copies private
                    // fields marked SerializeField.
                    if (!engine && (!f.IsPublic || f.FieldType.IsInterface || f.FieldType == typeof(object))) continue;
                    var v = CopyValue(f.GetValue(src), map, engine, depth);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }
        static object CopyValue(object v, Dictionary<object, object> map, bool shallow, int depth)
        {
            if (v == null) return null;
            if (v is Object o) { object m; return map.TryGetValue(o, out m) ? m : o; }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || v is string) return v;
            if (v is Array a && t.GetArrayRank() == 1)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    var e = CopyValue(a.GetValue(i), map, shallow, depth + 1);
                    na.SetValue(e == Skip ? null : e, i);
                }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var src = (IList)v;
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var x in src) { var e = CopyValue(x, map, shallow, depth + 1); nl.Add(e == Skip ? null : e); }
                return nl;
            }
            bool serializable = t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
            if (serializable && depth < 7)
            {
                var n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            return shallow ? v : Skip;
        }
    }
}
