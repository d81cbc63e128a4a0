// Stand-in for the Unity engine (UnityEngine), which can't be had here: the player loop.
// Scenes built from the table that the player fills, components made alive with Awake/OnEnable,
// Start before the first Update, coroutines, Invoke, deferred Destroy, level loads, and the
// objects that a scene or prefab file would hold, made up from a component's serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Drives Unity's player loop by hand: each RunFrame call is one frame, and scenes are built
    /// from the Scenes table rather than from scene files. Unassigned serialized reference fields
    /// are filled with made-up child objects, where Unity leaves such a field null. Destroy
    /// requests and level loads are held until the end of a frame.
    /// </summary>
    public static class Engine
    {
        /// <summary>Scene name to the component types that scene holds, each on an object of its own, in order.</summary>
        public static readonly Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]>();
        /// <summary>The components of the root object that a scene's objects sit under, as the scene file's UI root holds them.</summary>
        public static Type[] SceneRoot = new Type[0];
        /// <summary>Called for each component after its fields are set as a scene file would set them, before Awake.</summary>
        public static Action<Component> BeforeAwake;
        /// <summary>Every exception that a script threw in a callback, as Unity's console would show it.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool QuitRequested;
        public static int FrameCount;
        public const float FrameTime = 1f / 30f;
        /// <summary>How deep made-up objects go below a scene's own objects.</summary>
        public const int MadeUpDepth = 4;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingLevel;
        static AsyncOperation pendingOp;

        internal class InvokeEntry { public MonoBehaviour owner; public string method; public float due; public float repeat; }

        /// <summary>Drops every object and all engine state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            Exceptions.Clear();
            pendingLevel = null; pendingOp = null; QuitRequested = false;
            Application.loadedLevelName = null;
        }

        /// <summary>Loads a scene at once: every object not kept is dropped and the scene's table entry is built.</summary>
        public static void LoadScene(string name)
        {
            if (!Scenes.TryGetValue(name, out Type[] types))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in roots.ToArray())
                if (!go.keep) DestroyNow(go);
            destroyQueue.RemoveAll(d => d.Key.destroyed);
            Application.loadedLevelName = name;
            Debug.Log("Loaded scene " + name);
            GameObject root = new GameObject("UI Root");
            foreach (Type t in SceneRoot) AddComponent(root, t, true);
            foreach (Type t in types)
            {
                GameObject go = new GameObject(t.Name);
                go.transform.SetParent(root.transform);
                AddComponent(go, t, true);
            }
        }

        internal static AsyncOperation RequestLoad(string name)
        {
            pendingLevel = name;
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        /// <summary>True while a coroutine waits on HTTP or a level load is pending.</summary>
        public static bool Busy
        {
            get { return pendingLevel != null || coroutines.Any(c => !c.finished && c.waitFor is WWW w && !w.isDone); }
        }

        public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

        /// <summary>Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, then the end of the frame.</summary>
        public static void RunFrame()
        {
            FrameCount++;
            // Every frame lasts the fixed FrameTime scaled by timeScale: at timeScale 1, deltaTime
            // is 1/30 s and Time.time grows by the same, whereas Unity measures the real time the
            // last frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            WaitForDownloads();

            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.started || !b.isActiveAndEnabled) continue;
                    b.started = again = true;
                    object r = Lifecycle(b, "Start");
                    if (r is IEnumerator e) StartCoroutine(b, e);
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) Lifecycle(b, "Update");
            StepCoroutines(false);
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (i.due > Time.time || !invokes.Contains(i)) continue;
                if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                Call(i.owner, FindMethod(i.owner.GetType(), i.method), null);
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) Lifecycle(b, "LateUpdate");
            StepCoroutines(true);

            foreach (var d in destroyQueue.ToArray())
                if (d.Value <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Key); }
            Input.pressed.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel; AsyncOperation op = pendingOp;
                pendingLevel = null; pendingOp = null;
                LoadScene(level);
                op.isDone = true;
            }
        }

        /// <summary>Runs frames until the condition holds or the frames run out; returns the condition.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames && !QuitRequested; i++)
            {
                if (condition()) return true;
                RunFrame();
            }
            return condition();
        }
        public static void RunFrames(int count) { for (int i = 0; i < count && !QuitRequested; i++) RunFrame(); }

        /// <summary>Waits a little for HTTP that a coroutine waits on, so that frames don't race past it.</summary>
        static void WaitForDownloads()
        {
            Task[] pending = coroutines.Where(c => !c.finished && c.waitFor is WWW w && !w.isDone).Select(c => ((WWW)c.waitFor).task).ToArray();
            if (pending.Length > 0) Task.WaitAny(pending, 20);
        }

        // ---- components and lifecycle ----

        internal static Component AddComponent(GameObject go, Type type, bool makeUp)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            if (c is Transform) throw new InvalidOperationException("A GameObject has one Transform");
            go.components.Add(c);
            if (makeUp) MakeUpFields(c);
            BeforeAwake?.Invoke(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (go.activeInHierarchy) Wake(c);
            return c;
        }

        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken) { c.awoken = true; Lifecycle(c, "Awake"); }
            if (!c.destroyed && c is Behaviour b && b.enabledFlag && c.go.activeInHierarchy) Lifecycle(c, "OnEnable");
        }

        /// <summary>Fills each serialized field that a scene file would fill: a GameObject or component field left null gets a child named after it, an array gets five.</summary>
        static void MakeUpFields(Component c)
        {
            // The count starts at 0 for a scene's own objects and goes up by one for each made-up
            // level, so a made-up object at depth 4 keeps its null fields.
            if (c.go.depth >= MadeUpDepth) return;
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                Type ft = f.FieldType;
                if (ft.IsArray && IsMadeUpType(ft.GetElementType()))
                {
                    Array arr = Array.CreateInstance(ft.GetElementType(), 5);
                    for (int i = 0; i < 5; i++) arr.SetValue(MakeChild(c.go, f.Name + i, ft.GetElementType()), i);
                    f.SetValue(c, arr);
                }
                else if (IsMadeUpType(ft))
                    f.SetValue(c, MakeChild(c.go, f.Name, ft));
            }
        }
        static bool IsMadeUpType(Type t)
        {
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
        }
        static object MakeChild(GameObject parent, string name, Type type)
        {
            GameObject child = new GameObject(name);
            child.depth = parent.depth + 1;
            child.transform.SetParent(parent.transform);
            if (type == typeof(GameObject)) return child;
            return child.GetComponent(type);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly)
                        yield return f;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (type == null || name == null) return null;
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = m;
            return m;
        }

        internal static object Lifecycle(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return null;
            return Call(c, m, null);
        }

        /// <summary>Calls a script's method; an exception is logged and kept, and the frame goes on, as in Unity.</summary>
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return null;
        }
        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static List<GameObject> ActiveSubtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                if (t.gameObject.activeInHierarchy) list.Add(t.gameObject);
            return list;
        }

        internal static void ActivationChanged(GameObject go, List<GameObject> before)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                GameObject g = t.gameObject;
                bool was = before.Contains(g), now = g.activeInHierarchy;
                if (was == now) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (now) Wake(c);
                    else if (c.awoken && c is Behaviour b && b.enabledFlag)
                    {
                        Lifecycle(c, "OnDisable");
                        if (c is MonoBehaviour mb) StopCoroutines(mb, null);
                    }
                }
            }
        }

        internal static void QueueDestroy(Object obj, float when) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, when)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray().Reverse()) DestroyComponent(c, active);
                go.destroyed = true;
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                else roots.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c, c.go.activeInHierarchy);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (active && c.awoken && c is Behaviour b && b.enabledFlag) Lifecycle(c, "OnDisable");
            if (c.awoken) Lifecycle(c, "OnDestroy");
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                StopCoroutines(mb, null);
                invokes.RemoveAll(i => i.owner == mb);
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) throw new ArgumentException("Instantiate needs a GameObject or a component");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (parent != null)
            {
                roots.Remove(copy);
                copy.transform.parentT = parent;
                parent.children.Add(copy.transform);
            }
            if (copy.activeInHierarchy)
                foreach (Transform t in copy.GetComponentsInChildren<Transform>(false))
                    foreach (Component c in t.gameObject.components.ToArray()) Wake(c);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(src.name);
            roots.Remove(copy);
            copy.selfActive = src.selfActive; copy.layer = src.layer; copy.tag = src.tag; copy.depth = src.depth;
            Transform st = src.transform, ct = copy.transform;
            ct.localPosition = st.localPosition; ct.localScale = st.localScale; ct.localRotation = st.localRotation;
            map[src] = copy; map[st] = ct;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = copy;
                if (n is Behaviour nb) nb.enabledFlag = ((Behaviour)c).enabledFlag;
                copy.components.Add(n);
                if (n is MonoBehaviour mb) behaviours.Add(mb);
                map[c] = n;
            }
            foreach (Transform child in st.children)
            {
                if (child.gameObject.destroyed) continue;
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.parentT = ct;
                ct.children.Add(cc.transform);
            }
            roots.Add(copy);
            return copy;
        }

        /// <summary>Copies what Unity would serialize: the stand-in's own classes keep all their state, a script its serialized fields; references into the copied tree point into the copy.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool stub = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!stub && !((f.IsPublic || f.IsDefined(typeof(SerializeField))) && (f.Attributes & FieldAttributes.NotSerialized) == 0)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            // A byte array comes back as the same array, shared by original and clone, where
            // Unity's Instantiate gives the clone its own copy.
            if (value is Array arr && !(value is byte[]))
            {
                Array copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference is shared too, so a [Serializable] plain class field ends up as
            // one object that both components point at, where Unity's Instantiate copies it by
            // value.
            return value;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            if (routine == null) { co.finished = true; return co; }
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, object routine)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == owner && (routine == null || co.stack.Contains(routine) || Equals(co.methodName, routine))) co.finished = true;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.finished) { coroutines.Remove(co); continue; }
                if ((co.waitFor is WaitForEndOfFrame) != endOfFrame) continue;
                if (Ready(co)) Step(co);
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case null: return co.resumeFrame <= FrameCount;
                case WaitForSeconds w: return Time.time >= co.waitStart + w.seconds;
                case WWW w: return w.isDone;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.finished;
                default: return true;
            }
        }

        static void Step(Coroutine co)
        {
            co.waitFor = null;
            while (!co.finished)
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.finished = true; break; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); co.finished = true; break; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.finished = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = y is YieldInstruction || y is WWW ? y : null;
                co.resumeFrame = FrameCount + 1;
                co.waitStart = Time.time;
                break;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal int resumeFrame;
        internal float waitStart;
        internal bool finished;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress is only ever 0 or 1 here, unlike Unity, which reports values in between while a
        /// load runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }
}
