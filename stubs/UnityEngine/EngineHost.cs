// Stand-in for the Unity player loop: scenes, prefabs, the life-cycle messages, coroutines, Invoke,
// destruction and the frame loop, driven by the console host and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object waitFor;
        internal int yieldFrame;
        internal float resumeTime;
        internal bool done;
    }

    public static class EngineHost
    {
        public static string DataPath = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "data");
        public static List<string> Lines = new List<string>();
        public static int Errors;
        public static Vector3 Acceleration;
        public static bool QuitRequested;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly string[] loopMessages = { "FixedUpdate", "Update", "LateUpdate", "OnGUI" };
        static readonly Dictionary<string, List<MonoBehaviour>> receivers = loopMessages.ToDictionary(m => m, m => new List<MonoBehaviour>());
        internal static readonly List<Camera> cameras = new List<Camera>();
        static bool anyDestroyed;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> additive = new List<AsyncOperation>();
        static List<Component> building; // components waiting for Awake while a scene or a template is built
        static bool buildingTemplate;
        static string pendingLevel;
        static float fixedAccumulator;
        internal static readonly HashSet<string> keysHeld = new HashSet<string>(), keysDown = new HashSet<string>();
        static readonly HashSet<string> keysPending = new HashSet<string>();
        internal static bool mouseDown;
        static bool tapPending;
        internal static readonly List<string> guiClicks = new List<string>();
        /// <summary>The labels drawn by OnGUI in the last frame.</summary>
        public static readonly List<string> guiLabels = new List<string>();

        class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }

        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

        public static void Print(string line)
        {
            Lines.Add(line);
            Console.WriteLine(line);
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.destroyed).ToList()) DestroyNow(go);
            objects.Clear(); pendingStart.Clear(); cameras.Clear();
            foreach (var list in receivers.Values) list.Clear(); coroutines.Clear(); invocations.Clear(); destroyQueue.Clear();
            additive.Clear(); scenes.Clear(); prefabBuilders.Clear(); prefabs.Clear();
            keysHeld.Clear(); keysDown.Clear(); keysPending.Clear(); guiClicks.Clear();
            building = null; buildingTemplate = false; pendingLevel = null; fixedAccumulator = 0;
            mouseDown = tapPending = QuitRequested = false;
            Lines = new List<string>(); Errors = 0; Acceleration = new Vector3(0, 0, -1);
            Time.Reset(); Random.seed = 0; PlayerPrefs.Reset(); Physics2D.Reset(); StandIns.Reset();
            Application.loadedLevelName = ""; Application.targetFrameRate = -1;
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }

        internal static GameObject LoadPrefab(string path)
        {
            if (!prefabs.TryGetValue(path, out GameObject go) && prefabBuilders.TryGetValue(path, out var build))
            {
                var saved = building;
                building = new List<Component>();
                buildingTemplate = true;
                try { go = build(); go.name = path.Substring(path.LastIndexOf('/') + 1); }
                finally { buildingTemplate = false; building = saved; }
                prefabs[path] = go;
            }
            return go;
        }

        // ---- object bookkeeping ----
        internal static void Created(GameObject go)
        {
            if (buildingTemplate) { go.template = true; return; }
            objects.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.template) return;
            Physics2D.Added(c);
            if (c is Camera cam) cameras.Add(cam);
            if (!(c is MonoBehaviour mb)) return;
            foreach (string m in loopMessages) if (FindMethod(mb.GetType(), m) != null) receivers[m].Add(mb);
            if (building != null) { building.Add(c); return; }
            if (c.gameObject.activeInHierarchy) Awaken(mb);
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed || mb.gameObject.template) return;
            mb.awoken = true;
            Message(mb, "Awake", null);
            if (mb.enabled && mb.gameObject.activeInHierarchy) Message(mb, "OnEnable", null);
            if (mb.isActiveAndEnabled) QueueStart(mb);
        }

        internal static void QueueStart(MonoBehaviour mb) { if (!mb.started) pendingStart.Add(mb); }

        static void AwakenAll(IEnumerable<Component> list)
        {
            foreach (Component c in list.ToList())
                if (c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) Awaken(mb);
        }

        internal static List<KeyValuePair<MonoBehaviour, bool>> ActiveStates(GameObject go)
        {
            var list = new List<KeyValuePair<MonoBehaviour, bool>>();
            foreach (Transform t in go.transform.Hierarchy())
                foreach (Component c in t.gameObject.components)
                    if (c is MonoBehaviour mb) list.Add(new KeyValuePair<MonoBehaviour, bool>(mb, mb.isActiveAndEnabled));
            return list;
        }

        internal static void ActiveChanged(List<KeyValuePair<MonoBehaviour, bool>> before)
        {
            foreach (var pair in before)
            {
                MonoBehaviour mb = pair.Key;
                if (mb.destroyed || mb.gameObject.template || building != null && !mb.awoken) continue;
                bool now = mb.isActiveAndEnabled;
                if (!mb.gameObject.activeInHierarchy) StopCoroutines(mb, c => true);
                if (!mb.awoken) { if (mb.gameObject.activeInHierarchy) Awaken(mb); continue; }
                if (now != pair.Value) Message(mb, now ? "OnEnable" : "OnDisable", null);
                if (now) QueueStart(mb);
            }
        }

        // ---- messages ----
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        public static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
                if (found != null) break;
            }
            return methodCache[key] = found;
        }

        /// <summary>Calls a message by name on a behaviour; true when it has one.</summary>
        internal static bool Message(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine) StartCoroutine(mb, routine, name);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(e); }
            return true;
        }

        static void CallCached(MonoBehaviour mb, string name)
        {
            if (mb.cachedMessages == null) mb.cachedMessages = new Dictionary<string, Action>();
            if (!mb.cachedMessages.TryGetValue(name, out Action call))
            {
                MethodInfo m = FindMethod(mb.GetType(), name);
                call = m == null || m.GetParameters().Length > 0 || m.ReturnType != typeof(void) ? null
                    : (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
                mb.cachedMessages[name] = call;
            }
            if (call == null) return;
            try { call(); } catch (Exception e) { Report(e); }
        }

        internal static void Report(Exception e)
        {
            Errors++;
            Print(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { Finish(co); return; }
            co.waitFor = co.routine.Current;
            co.yieldFrame = Time.frameCount;
            if (co.waitFor is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
        }

        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner && which(c)).ToList()) Finish(co);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed) { Finish(co); continue; }
                object w = co.waitFor;
                bool ready;
                // Only end-of-frame, WaitForSeconds, another Coroutine and AsyncOperation waits
                // are recognised; any other yielded value waits one frame and resumes after
                // Update, so a value that Unity resumes at some other point, such as after the
                // physics step, does not keep that timing here.
                if (w is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (w is WaitForSeconds) ready = Time.time >= co.resumeTime;
                else if (w is Coroutine inner) ready = inner.done;
                else if (w is AsyncOperation op) ready = op.isDone;
                else ready = co.yieldFrame < Time.frameCount;
                if (ready) Advance(co);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        static void RunInvocations()
        {
            foreach (Invocation inv in invocations.ToList())
            {
                if (inv.owner.destroyed) { invocations.Remove(inv); continue; }
                if (Time.time < inv.time) continue;
                if (inv.repeat > 0) inv.time += inv.repeat; else invocations.Remove(inv);
                Message(inv.owner, inv.method, null);
            }
        }

        // ---- destruction ----
        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null) return;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform t in go.transform.Hierarchy().Reverse())
                    foreach (Component c in t.gameObject.components.ToArray()) DestroyComponent(c);
                foreach (Transform t in go.transform.Hierarchy()) t.gameObject.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                anyDestroyed = true;
            }
            else if (obj is Component comp)
            {
                // Nothing here stops a Transform from being destroyed, while Unity refuses to
                // destroy a Transform component and logs an error instead.
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (mb.isActiveAndEnabled) Message(mb, "OnDisable", null);
                Message(mb, "OnDestroy", null);
            }
            c.destroyed = true;
            anyDestroyed = true;
            if (c is MonoBehaviour b) { StopCoroutines(b, x => true); CancelInvoke(b, null); }
        }

        static void RunDestroys()
        {
            foreach (var pair in destroyQueue.ToList())
            {
                if (pair.Value > Time.time) continue;
                destroyQueue.Remove(pair);
                DestroyNow(pair.Key);
            }
        }

        // ---- scenes ----
        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) { BuildScene(name); return; }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept && !o.destroyed).ToList())
                DestroyNow(go);
            Cleanup();
            BuildScene(name);
        }

        static void BuildScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Application.loadedLevelName = name;
            building = new List<Component>();
            try { build(); }
            finally
            {
                var awake = building;
                building = null;
                AwakenAll(awake);
            }
        }

        internal static void RequestLevel(string name) { pendingLevel = name; }
        internal static AsyncOperation RequestAdditive(string name)
        {
            var op = new AsyncOperation { level = name };
            additive.Add(op);
            return op;
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Any other Object comes back as the very same instance here, whereas Unity's
            // Instantiate returns a new copy of it.
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            var saved = building;
            building = new List<Component>();
            GameObject copy;
            List<Component> created;
            try
            {
                copy = CopyObject(source, null, map);
                copy.name = source.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            finally { created = building; building = saved; }
            if (building != null) building.AddRange(created); else AwakenAll(created);
            return original is Component oc ? map[oc] : copy;
        }

        static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelfFlag = source.activeSelfFlag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType());
                nc.gameObject = copy;
                copy.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children) CopyObject(child.gameObject, copy.transform, map);
            foreach (Component nc in copy.components) if (!(nc is Transform)) ComponentAdded(nc);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool stub = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || t == typeof(MonoBehaviour) || t == typeof(Behaviour)) continue;
                    // For game types, public and SerializeField fields are copied, but a public
                    // field marked NonSerialized is still copied here, unlike Unity's Instantiate,
                    // which leaves it at the new object's default; for types of this assembly,
                    // every field is copied, private ones included.
                    if (!(stub || t.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    object value = f.GetValue(from);
                    if (value is Object o) value = map.TryGetValue(o, out Object m) ? m : o;
                    else if (value is IList list && !(value is string))
                    {
                        IList fresh = value is Array arr ? Array.CreateInstance(arr.GetType().GetElementType(), arr.Length)
                            : (IList)Activator.CreateInstance(value.GetType());
                        for (int i = 0; i < list.Count; i++)
                        {
                            object item = list[i] is Object io && map.TryGetValue(io, out Object mi) ? mi : list[i];
                            if (fresh is Array) fresh[i] = item; else fresh.Add(item);
                        }
                        value = fresh;
                    }
                    else if (value != null && !value.GetType().IsValueType && !(value is string) && !(value is Delegate) && !stub) continue;
                    f.SetValue(to, value);
                }
            if (to is Behaviour b && from is Behaviour fb) b.enabled = fb.enabled;
        }

        // ---- input ----
        public static void SetKey(string keyName, bool held)
        {
            keyName = keyName.ToLowerInvariant();
            if (held) { keysHeld.Add(keyName); keysPending.Add(keyName); }
            else keysHeld.Remove(keyName);
        }
        public static void Tap() { tapPending = true; }
        public static void QueueGuiClick(string buttonText) { guiClicks.Add(buttonText); }

        // ---- the frame ----
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds * Time.FrameRate));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void Step()
        {
            Time.BeginFrame();
            keysDown.Clear(); keysDown.UnionWith(keysPending); keysPending.Clear();
            mouseDown = tapPending; tapPending = false;

            var starting = pendingStart;
            pendingStart = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in starting)
            {
                if (mb.destroyed || mb.started) continue;
                if (!mb.awoken || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Message(mb, "Start", null);
            }

            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Each("Update");
            RunInvocations();
            ResumeCoroutines(false);
            Each("LateUpdate");
            guiLabels.Clear();
            // OnGUI is called once per frame here with no separate event passes; Unity calls it
            // several times a frame, for layout, for repaint and for each input event.
            Each("OnGUI");
            guiClicks.Clear();
            ResumeCoroutines(true);
            RunDestroys();
            Cleanup();
            foreach (AsyncOperation op in additive.ToList())
            {
                additive.Remove(op);
                BuildScene(op.level);
                op.isDone = true;
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        static void Cleanup()
        {
            if (!anyDestroyed) return;
            anyDestroyed = false;
            objects.RemoveAll(o => o.destroyed);
            cameras.RemoveAll(c => c.destroyed);
            foreach (var list in receivers.Values) list.RemoveAll(mb => mb.destroyed);
            Physics2D.Cleanup();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in receivers[message].ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) CallCached(mb, message);
        }
    }
}
