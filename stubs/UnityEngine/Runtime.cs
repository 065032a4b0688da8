// Stand-in for Unity's player loop (internal): scene registry, script lifecycle, invokes, coroutines, destroys, level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        // ---- registries ----
        static readonly List<GameObject> s_objects = new List<GameObject>();          // live scene objects, creation order
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();  // live scene scripts, creation order
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<DestroyEntry> s_destroyQueue = new List<DestroyEntry>();
        static long s_seq;

        internal static string s_pendingLevel;
        internal static int s_pendingLevelIndex = -1;
        internal static readonly List<AsyncOperation> s_pendingLevelOps = new List<AsyncOperation>();
        internal static readonly List<KeyValuePair<string, Action>> s_scenes = new List<KeyValuePair<string, Action>>();

        class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float rate;
            public long seq;
            public bool cancelled;
        }

        class DestroyEntry
        {
            public Object obj;
            public float due;
        }

        internal static void RegisterObject(GameObject go)
        {
            s_objects.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return s_objects.ToArray();
        }

        internal static List<GameObject> Roots()
        {
            List<GameObject> res = new List<GameObject>();
            foreach (GameObject go in s_objects)
            {
                if (!go.m_destroyed && go.m_transform.m_parent == null) res.Add(go);
            }
            return res;
        }

        internal static int RootIndex(GameObject go)
        {
            return Roots().IndexOf(go);
        }

        internal static void CollectTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform c in go.m_transform.m_children.ToArray()) CollectTree(c.m_gameObject, list);
        }

        internal static void CollectComponents(GameObject go, Type type, bool includeInactive, List<Component> res, bool firstOnly)
        {
            if (!includeInactive && !go.activeInTree) return;
            foreach (Component c in go.m_components)
            {
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                {
                    res.Add(c);
                    if (firstOnly) return;
                }
            }
            foreach (Transform t in go.m_transform.m_children.ToArray())
            {
                CollectComponents(t.m_gameObject, type, includeInactive, res, firstOnly);
                if (firstOnly && res.Count > 0) return;
            }
        }

        internal static List<Object> FindObjectsOfType(Type type)
        {
            List<Object> res = new List<Object>();
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { res.Add(go); continue; }
                foreach (Component c in go.m_components)
                {
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) res.Add(c);
                }
            }
            return res;
        }

        internal static GameObject FindActive(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in s_objects)
                {
                    if (go.name == name && go.activeInHierarchy) return go;
                }
                return null;
            }
            bool rooted = name[0] == '/';
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? "" : path.Substring(slash + 1);
            foreach (GameObject go in s_objects.ToArray())
            {
                if (go.name != first || (rooted && go.m_transform.m_parent != null)) continue;
                Transform t = rest.Length == 0 ? go.m_transform : go.m_transform.Find(rest);
                if (t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
            }
            return null;
        }

        // ---- types ----
        static readonly Dictionary<string, Type> s_typeCache = new Dictionary<string, Type>();
        static bool s_assembliesLoaded;

        internal static bool TypeHasName(Type t, string name)
        {
            return t.Name == name || t.FullName == name;
        }

        internal static Type FindComponentType(string name)
        {
            return FindType(name, typeof(Component));
        }

        // A type deriving from baseType, by full or simple name (Assembly-CSharp first, then Plugins, then UnityEngine).
        internal static Type FindType(string name, Type baseType)
        {
            Type found;
            string key = baseType.Name + ":" + name;
            if (s_typeCache.TryGetValue(key, out found)) return found;
            if (!s_assembliesLoaded)
            {
                s_assembliesLoaded = true;
                foreach (string asm in new[] { "Assembly-CSharp", "Plugins" })
                {
                    try { Assembly.Load(asm); } catch (Exception) { }
                }
            }
            Type best = null;
            int bestRank = int.MaxValue;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                catch (Exception) { continue; }
                string an = asm.GetName().Name;
                int rank = an == "Assembly-CSharp" ? 0 : an == "Plugins" ? 1 : an == "UnityEngine" ? 2 : 3;
                foreach (Type t in types)
                {
                    if (t == null || !baseType.IsAssignableFrom(t)) continue;
                    if (t.FullName == name) { best = t; bestRank = -1; break; }
                    if (t.Name == name && !t.IsNested && rank < bestRank) { best = t; bestRank = rank; }
                }
                if (bestRank == -1) break;
            }
            if (best != null) s_typeCache[key] = best;
            return best;
        }

        // ---- components and lifecycle ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go == null || go.m_destroyed) return null;
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: " + (type == null ? "null" : type.FullName) + " is not a component type");
                return null;
            }
            if (type == typeof(Transform)) return go.m_transform;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (rt != null && rt != typeof(Transform) && go.GetComponent(rt) == null) AddComponent(go, rt);
                }
            }
            Component c = Attach(go, type);
            if (go.activeInHierarchy) c.OnEngineActivate();
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) Sync(mb);
            return c;
        }

        // Creates and attaches a component without running any script method.
        internal static Component Attach(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = go;
            go.m_components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !go.m_template) s_behaviours.Add(mb);
            return c;
        }

        // Brings a script's Awake/OnEnable/OnDisable state in line with its object's activity and enabled flag.
        internal static void Sync(MonoBehaviour mb)
        {
            GameObject go = mb.m_gameObject;
            if (mb.m_destroyed || go == null || go.m_template) return;
            if (!go.activeInHierarchy)
            {
                if (mb.m_onEnableCalled)
                {
                    mb.m_onEnableCalled = false;
                    Call(mb, "OnDisable");
                }
                return;
            }
            if (!mb.m_awakeCalled)
            {
                mb.m_awakeCalled = true;
                Call(mb, "Awake");
                if (mb.m_destroyed || !go.activeInHierarchy) return;
            }
            if (mb.m_enabled && !mb.m_onEnableCalled)
            {
                mb.m_onEnableCalled = true;
                Call(mb, "OnEnable");
            }
            else if (!mb.m_enabled && mb.m_onEnableCalled)
            {
                mb.m_onEnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (nowActive && !c.m_destroyed) c.OnEngineActivate();
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                Sync(mb);
                if (!nowActive) StopAllCoroutines(mb);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null && mb.m_awakeCalled) Sync(mb);
        }

        static bool Runnable(MonoBehaviour mb)
        {
            return !mb.m_destroyed && mb.m_enabled && mb.m_gameObject != null && mb.m_gameObject.activeInHierarchy;
        }

        // ---- method lookup and calls ----
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        static readonly object[] s_noArgs = new object[0];

        // The methods of that name declared by the most derived class that declares any (script classes only).
        static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_methods.TryGetValue(type, out byName)) s_methods[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] res;
            if (byName.TryGetValue(name, out res)) return res;
            res = new MethodInfo[0];
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                List<MethodInfo> found = new List<MethodInfo>();
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) found.Add(m);
                }
                if (found.Count > 0) { res = found.ToArray(); break; }
            }
            byName[name] = res;
            return res;
        }

        static MethodInfo Pick(MethodInfo[] ms, object arg, bool hasArg, out object[] args)
        {
            args = s_noArgs;
            if (ms.Length == 0) return null;
            if (hasArg && arg != null)
            {
                foreach (MethodInfo m in ms)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(arg)) { args = new object[] { arg }; return m; }
                }
            }
            foreach (MethodInfo m in ms)
            {
                if (m.GetParameters().Length == 0) return m;
            }
            if (!hasArg) return null;
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                Type pt = ps[0].ParameterType;
                if (arg == null)
                {
                    args = new object[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
                    return m;
                }
                try
                {
                    args = new object[] { Convert.ChangeType(arg, pt) };
                    return m;
                }
                catch (Exception) { }
            }
            return null;
        }

        internal static bool HasMethod(MonoBehaviour mb, string name)
        {
            return Methods(mb.GetType(), name).Length > 0;
        }

        // Calls a no-argument script method by name; logs (does not throw) what it throws.
        internal static object Call(MonoBehaviour mb, string name)
        {
            object[] args;
            MethodInfo m = Pick(Methods(mb.GetType(), name), null, false, out args);
            if (m == null) return null;
            return Invoke(mb, m, args);
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static bool CallWithArg(MonoBehaviour mb, string name, object arg)
        {
            object[] args;
            MethodInfo m = Pick(Methods(mb.GetType(), name), arg, true, out args);
            if (m == null) return false;
            Invoke(mb, m, args);
            return true;
        }

        internal static bool SendMessageTo(GameObject go, string name, object value)
        {
            if (go == null || go.m_destroyed || !go.activeInHierarchy) return false;
            bool found = false;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_destroyed) continue;
                if (CallWithArg(mb, name, value)) found = true;
            }
            return found;
        }

        internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string name, object value)
        {
            object[] args;
            MethodInfo m = Pick(Methods(mb.GetType(), name), value, value != null, out args);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started! (" + mb.GetType().Name + ")");
                return null;
            }
            return Invoke(mb, m, args) as IEnumerator;
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            if (mb == null || mb.m_destroyed) return;
            if (!HasMethod(mb, method))
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            s_invokes.Add(new InvokeEntry { target = mb, method = method, due = Time.s_time + Math.Max(0f, time), rate = rate, seq = ++s_seq });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in s_invokes)
            {
                if (e.target == (object)mb && (method == null || e.method == method)) e.cancelled = true;
            }
            s_invokes.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in s_invokes)
            {
                if (!e.cancelled && e.target == (object)mb && (method == null || e.method == method)) return true;
            }
            return false;
        }

        static void RunInvokes()
        {
            List<InvokeEntry> due = new List<InvokeEntry>();
            foreach (InvokeEntry e in s_invokes)
            {
                if (!e.cancelled && e.due <= Time.s_time) due.Add(e);
            }
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
            foreach (InvokeEntry e in due)
            {
                if (e.cancelled) continue;
                if (e.target.m_destroyed) { e.cancelled = true; continue; }
                if (e.rate < 0f) e.cancelled = true;
                else e.due = e.rate > 0f ? e.due + e.rate : Time.s_time + 1E-06f;
                if (e.rate > 0f && e.due <= Time.s_time) e.due = Time.s_time + e.rate;
                Call(e.target, e.method);
            }
            s_invokes.RemoveAll(e => e.cancelled);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (mb.m_destroyed) return null;
            if (mb.m_gameObject == null || !mb.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (mb.m_gameObject != null ? mb.m_gameObject.name : "") + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(mb, routine, methodName);
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, string name, IEnumerator routine, Coroutine which)
        {
            foreach (Coroutine co in s_coroutines)
            {
                if (co.m_owner != (object)mb) continue;
                if ((name != null && co.m_methodName == name) || (routine != null && co.m_root == routine) || (which != null && co == (object)which))
                    co.m_done = true;
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in s_coroutines)
            {
                if (co.m_owner == (object)mb) co.m_done = true;
            }
        }

        static void Step(Coroutine co)
        {
            co.ClearWait();
            for (int guard = 0; guard < 100000; guard++)
            {
                if (co.m_done) return;
                IEnumerator top = co.m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_done = true;
                    return;
                }
                if (co.m_done) return;
                if (!moved)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) { co.m_done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y == null) { co.m_waitFrame = Time.s_frameCount; return; }
                if (y is WaitForSeconds) { co.m_waitTime = Time.s_time + ((WaitForSeconds)y).m_Seconds; return; }
                if (y is WaitForSecondsRealtime) { co.m_waitRealtime = Time.s_realtime + ((WaitForSecondsRealtime)y).waitTime; return; }
                if (y is WaitForEndOfFrame) { co.m_endOfFrame = true; return; }
                if (y is Coroutine)
                {
                    Coroutine other = (Coroutine)y;
                    if (other.m_done) continue;
                    co.m_waitCoroutine = other;
                    return;
                }
                if (y is CustomYieldInstruction)
                {
                    CustomYieldInstruction cy = (CustomYieldInstruction)y;
                    if (!cy.keepWaiting) continue;
                    co.m_waitCustom = cy;
                    return;
                }
                if (y is AsyncOperation)
                {
                    AsyncOperation op = (AsyncOperation)y;
                    if (op.isDone) continue;
                    co.m_waitOp = op;
                    return;
                }
                if (y is IEnumerator) { co.m_stack.Push((IEnumerator)y); continue; }
                co.m_waitFrame = Time.s_frameCount;
                return;
            }
            Debug.LogError("Coroutine " + co.m_methodName + " did not yield");
            co.m_done = true;
        }

        static bool Ready(Coroutine co)
        {
            if (co.m_endOfFrame) return false;
            if (co.m_waitCoroutine != null) return co.m_waitCoroutine.m_done;
            if (co.m_waitCustom != null) return !co.m_waitCustom.keepWaiting;
            if (co.m_waitOp != null) return co.m_waitOp.isDone;
            if (co.m_waitTime >= 0f) return Time.s_time >= co.m_waitTime;
            if (co.m_waitRealtime >= 0f) return Time.s_realtime >= co.m_waitRealtime;
            return Time.s_frameCount > co.m_waitFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done) continue;
                if (co.m_owner.m_destroyed) { co.m_done = true; continue; }
                if (endOfFrame ? co.m_endOfFrame : Ready(co)) Step(co);
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // ---- destroying ----

        internal static void QueueDestroy(Object obj, float t)
        {
            s_destroyQueue.Add(new DestroyEntry { obj = obj, due = Time.s_time + Math.Max(0f, t) });
        }

        static void RunDestroyQueue()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                List<DestroyEntry> due = s_destroyQueue.FindAll(e => e.due <= Time.s_time);
                if (due.Count == 0) return;
                s_destroyQueue.RemoveAll(e => e.due <= Time.s_time);
                foreach (DestroyEntry e in due) DestroyNow(e.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null) { DestroyGameObject(go); return; }
            Component c = obj as Component;
            if (c != null)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    if (mb.m_onEnableCalled) { mb.m_onEnableCalled = false; Call(mb, "OnDisable"); }
                    if (mb.m_awakeCalled) Call(mb, "OnDestroy");
                }
                if (c.m_gameObject != null) c.m_gameObject.m_components.Remove(c);
                Forget(c);
                return;
            }
            obj.m_destroyed = true;
        }

        static void DestroyGameObject(GameObject root)
        {
            List<GameObject> tree = new List<GameObject>();
            CollectTree(root, tree);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.m_destroyed && mb.m_onEnableCalled) { mb.m_onEnableCalled = false; Call(mb, "OnDisable"); }
                }
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.m_destroyed && mb.m_awakeCalled) Call(mb, "OnDestroy");
                }
            }
            Transform p = root.m_transform.m_parent;
            if (p != null) p.m_children.Remove(root.m_transform);
            root.m_transform.m_parent = null;
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.m_components) Forget(c);
                go.m_destroyed = true;
                s_objects.Remove(go);
            }
        }

        static void Forget(Component c)
        {
            c.m_destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            s_behaviours.Remove(mb);
            foreach (InvokeEntry e in s_invokes) if (e.target == (object)mb) e.cancelled = true;
            foreach (Coroutine co in s_coroutines) if (co.m_owner == (object)mb) co.m_done = true;
        }

        // ---- the frame ----

        internal static void Frame()
        {
            // The clock moves by EngineHost.FrameStep each frame, not by the measured real time
            // the frame took as in Unity.
            Time.Advance(EngineHost.FrameStep);
            Input.BeginFrame();

            // Unlike Unity, this frame runs no FixedUpdate, physics step or rendering.
            RunStarts();
            // Scripts get Update in the order they were created, which is the order of
            // s_behaviours. Unity promises no order unless one is set in its script execution
            // order settings.
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb.m_startCalled && Runnable(mb)) Call(mb, "Update");
            }
            RunInvokes();
            RunCoroutines(false);
            EngineTick();
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb.m_startCalled && Runnable(mb)) Call(mb, "LateUpdate");
            }
            // OnGUI after the frame's updates (the GUI stand-in keeps what it draws): once for a
            // pending button press and again to repaint, else once to repaint.
            for (int pass = GUI.Pressing() ? 2 : 1; pass > 0; pass--)
            {
                GUI.BeginFrame();
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                {
                    if (mb.m_startCalled && Runnable(mb) && HasMethod(mb, "OnGUI"))
                    {
                        GUI.s_drawing = mb;
                        Call(mb, "OnGUI");
                    }
                }
            }
            GUI.EndFrame();

            // end of frame
            RunCoroutines(true);
            RunDestroyQueue();
            if (s_pendingLevel != null || s_pendingLevelIndex >= 0) LoadPendingLevel();
            Input.EndFrame();
        }

        // Engine components that run on the clock (animations, particles, sounds).
        static readonly List<Component> s_ticking = new List<Component>();

        internal static void StartTicking(Component c)
        {
            if (!s_ticking.Contains(c)) s_ticking.Add(c);
        }

        static void EngineTick()
        {
            foreach (Component c in s_ticking.ToArray())
            {
                if (c.m_destroyed || !c.EngineTick(Time.s_deltaTime)) s_ticking.Remove(c);
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                {
                    if (mb.m_awakeCalled && !mb.m_startCalled && Runnable(mb))
                    {
                        any = true;
                        mb.m_startCalled = true;
                        IEnumerator routine = Call(mb, "Start") as IEnumerator;
                        if (routine != null && !mb.m_destroyed) StartCoroutine(mb, routine, "Start");
                    }
                }
                if (!any) return;
            }
        }

        static void LoadPendingLevel()
        {
            string name = s_pendingLevel;
            int index = s_pendingLevelIndex;
            s_pendingLevel = null;
            s_pendingLevelIndex = -1;
            if (name == null && index < s_scenes.Count) name = s_scenes[index].Key;
            index = s_scenes.FindIndex(kv => kv.Key == name);
            if (index < 0)
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                FinishLevelOps();
                return;
            }
            foreach (GameObject root in Roots())
            {
                if (!root.m_dontDestroyOnLoad) DestroyNow(root);
            }
            Application.s_loadedLevelName = name;
            Application.s_loadedLevel = index;
            Time.s_levelLoadTime = Time.s_time;
            try
            {
                // A scene is built by calling the action registered under its name in s_scenes,
                // not by reading a scene file as Unity does.
                s_scenes[index].Value();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            FinishLevelOps();
        }

        static void FinishLevelOps()
        {
            foreach (AsyncOperation op in s_pendingLevelOps) op.Finish();
            s_pendingLevelOps.Clear();
        }

        internal static void RequestLevel(string name, int index)
        {
            s_pendingLevel = name;
            s_pendingLevelIndex = name == null ? index : -1;
        }

        internal static void SendToAll(string method, object arg, bool hasArg)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb.m_destroyed || mb.m_gameObject == null || !mb.m_gameObject.activeInHierarchy) continue;
                if (hasArg) CallWithArg(mb, method, arg); else Call(mb, method);
            }
        }

        internal static void Reset()
        {
            foreach (GameObject root in Roots())
            {
                try { DestroyNow(root); } catch (Exception e) { Debug.LogException(e); }
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_invokes.Clear();
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            s_scenes.Clear();
            s_pendingLevel = null;
            s_pendingLevelIndex = -1;
            s_pendingLevelOps.Clear();
            s_ticking.Clear();
        }
    }
}
