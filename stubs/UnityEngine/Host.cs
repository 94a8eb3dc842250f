// Stand-in for the Unity player loop: the host's side that the example and the tests drive. It keeps the
// scene's objects, runs frames (Start, FixedUpdate + physics, Update, Invoke/coroutines, LateUpdate,
// destroys, scene loads), sends messages by name, clones objects for Instantiate, and holds the keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), pending = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static bool loading;
        static string sceneToLoad;
        static float fixedTime;

        /// <summary>Builders of the scenes the host knows, by name: called after a load of that scene.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Every scene the game loaded, in order.</summary>
        public static readonly List<string> LoadedScenes = new List<string>();
        /// <summary>Application.Quit was called; the URLs Application.OpenURL was asked to open.</summary>
        public static bool QuitRequested;
        public static readonly List<string> OpenedURLs = new List<string>();
        public static int FrameCount { get; private set; }

        /// <summary>Empties the world: every object, pending call, key, axis, pref and scene builder.</summary>
        public static void Reset(string sceneName)
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); destroys.Clear(); invokes.Clear(); coroutines.Clear();
            held.Clear(); down.Clear(); pressed.Clear(); pending.Clear(); axes.Clear();
            Scenes.Clear(); LoadedScenes.Clear(); OpenedURLs.Clear(); QuitRequested = false;
            PlayerPrefs.DeleteAll(); Physics.Reset();
            sceneToLoad = null; fixedTime = 0; FrameCount = 0;
            loading = true; pendingAwake.Clear();
            Time.Reset();
            SceneManager.active = sceneName;
        }

        public static void Hold(KeyCode key) { pending.Add(key); }
        public static void Release(KeyCode key) { held.Remove(key); pending.Remove(key); }
        public static void Press(KeyCode key) { pending.Add(key); pressed.Add(key); }
        public static void SetAxis(string axis, float value) => axes[axis] = value;

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
        public static void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds / Time.frameTime - 1e-4));

        public static void Frame()
        {
            FrameCount++;
            if (loading) FinishLoading();
            down.Clear();
            foreach (KeyCode k in pending) if (held.Add(k)) down.Add(k);
            pending.Clear();
            Time.BeginFrame();

            RunStarts();
            fixedTime += Time.deltaTime;
            while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.inFixed = true;
                foreach (Behaviour b in Live()) Send(b, "FixedUpdate");
                Physics.Step();
                Time.inFixed = false;
            }
            foreach (Behaviour b in Live()) Send(b, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (Behaviour b in Live()) Send(b, "LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            foreach (KeyCode k in pressed) if (!pending.Contains(k)) held.Remove(k);
            pressed.Clear();
            if (sceneToLoad != null) LoadNow();
        }

        // ---- registry and queries ----
        internal static void Register(GameObject go) => objects.Add(go);
        internal static IEnumerable<GameObject> ActiveObjects() => objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();
        internal static IEnumerable<Object> FindAll(Type type) =>
            typeof(GameObject).IsAssignableFrom(type) ? ActiveObjects().Cast<Object>()
            : ActiveObjects().SelectMany(g => g.components).Where(type.IsInstanceOfType).Cast<Object>().ToList();
        internal static IEnumerable<Component> AllComponents() => objects.Where(g => !g.destroyed).SelectMany(g => g.components).ToList();
        static List<Behaviour> Live() => ActiveObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabledFlag && b.awoken).Cast<Behaviour>().ToList();

        // ---- messages ----
        /// <summary>Calls the message by name on the component's type or its base types, public or private;
        /// a message declared without the parameters is called without them.</summary>
        public static object Send(Component c, string message, params object[] args)
        {
            if (c.destroyed) return null;
            MethodInfo m = Find(c.GetType(), message, args.Length) ?? (args.Length > 0 ? Find(c.GetType(), message, 0) : null);
            if (m == null) return null;
            // An exception from the message is rethrown with its own stack trace and leaves Frame,
            // so the rest of that frame does not run; Unity instead logs the exception and goes on
            // with the other scripts.
            try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }
        /// <summary>Sends the message to every MonoBehaviour of the object.</summary>
        internal static void SendAll(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, message, arg);
        }
        static MethodInfo Find(Type type, string name, int count)
        {
            if (methods.TryGetValue((type, name, count), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
            return methods[(type, name, count)] = found;
        }

        // ---- lifecycle ----
        /// <summary>As in a scene load, what is built after Reset (or by a scene builder) wakes once it is all there;
        /// what destroys itself in Awake is gone before any Start.</summary>
        static void FinishLoading()
        {
            loading = false;
            foreach (Component c in pendingAwake.ToList())
                if (!c.destroyed && c.gameObject.activeInHierarchy) Awaken(c);
            pendingAwake.Clear();
            RunDestroys();
        }
        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour b) || b.awoken) return;
            if (loading) { pendingAwake.Add(c); return; }
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabledFlag && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }
        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!(c is MonoBehaviour b)) continue;
                if (nowActive) { if (!b.awoken) Awaken(b); else if (b.enabledFlag) Send(b, "OnEnable"); }
                else
                {
                    if (b.awoken && b.enabledFlag) Send(b, "OnDisable");
                    StopCoroutines(b, x => true);
                }
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
        }
        static void RunStarts()
        {
            List<Behaviour> waiting;
            while ((waiting = Live().Where(b => !b.started).ToList()).Count > 0)
                foreach (Behaviour b in waiting)
                    if (!b.started && !b.destroyed && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
        }

        // ---- destroy and scenes ----
        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed || obj.destroyQueued) return;
            if (t <= 0) obj.destroyQueued = true;
            destroys.Add((obj, Time.time + t));
        }
        static void RunDestroys()
        {
            var due = destroys.Where(d => d.time <= Time.time + 1e-5f || d.obj.destroyQueued).ToList();
            foreach (var d in due) { destroys.Remove(d); DestroyNow(d.obj); }
        }
        internal static void DestroyNow(Object obj)
        {
            // A Transform falls through both branches and stays, with no message, where Unity
            // refuses to destroy a Transform and logs an error.
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) { go.SetActive(false); }
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                // No OnDestroy is sent here, neither to the components of a destroyed object nor
                // to a destroyed component below, where Unity calls OnDestroy on each one that had
                // run Awake.
                foreach (Component c in go.components) { StopCoroutines(c, x => true); c.destroyed = true; }
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.awoken && b.enabledFlag && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
                StopCoroutines(c, x => true);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }
        internal static void RequestLoad(string name) => sceneToLoad = name;
        static void LoadNow()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
            SceneManager.active = name;
            LoadedScenes.Add(name);
            loading = true;
            if (Scenes.TryGetValue(name, out Action build)) build();
            FinishLoading();
        }

        // ---- Invoke and coroutines ----
        class Invocation { public MonoBehaviour target; public string method; public float time; }
        internal static void ScheduleInvoke(MonoBehaviour b, string method, float delay) =>
            invokes.Add(new Invocation { target = b, method = method, time = Time.time + delay });
        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToList())
                if (i.time <= Time.time + 1e-5f)
                {
                    invokes.Remove(i);
                    // A method name the target's type does not declare is dropped without a word,
                    // where Unity logs an error.
                    if (!i.target.destroyed) Send(i.target, i.method);
                }
        }
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            if (routine == null) { co.done = true; return co; }
            coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(Component owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList()) { co.done = true; coroutines.Remove(co); }
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && co.frame < FrameCount && (co.wait is WaitForEndOfFrame) == endOfFrame && Ready(co)) Step(co);
        }
        static bool Ready(Coroutine co) => co.wait switch
        {
            WaitForSeconds w => Time.time + 1e-5f >= co.waitStart + w.seconds,
            Coroutine inner => inner.done,
            _ => true,
        };
        static void Step(Coroutine co)
        {
            co.frame = FrameCount;
            bool more = co.routine.MoveNext();
            if (!more || co.done) { co.done = true; coroutines.Remove(co); return; }
            object w = co.routine.Current;
            if (w is IEnumerator nested) w = StartCoroutine(co.owner, nested, null);
            co.wait = w;
            co.waitStart = Time.time;
        }

        // ---- Instantiate ----
        // src clones GameObjects only.
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, (Vector3, Quaternion)? place)
        {
            // A Component passed here fails this cast, where Unity's Instantiate clones the
            // component's GameObject and returns the matching component of the copy.
            var source = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component))
                CopyFields(pair.Key, pair.Value, map, pair.Key.GetType());
            if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
            if (place.HasValue) copy.transform.SetPositionAndRotation(place.Value.Item1, place.Value.Item2);
            if (copy.activeInHierarchy) AwakenTree(copy);
            return copy;
        }
        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.SetActive(source.activeSelf);
            map[source] = go;
            Transform st = source.transform;
            if (st is RectTransform) go.transform.BecomeRect();
            map[st] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in st)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }
        static void AwakenTree(GameObject go)
        {
            foreach (Component c in go.components.ToList()) Awaken(c);
            foreach (Transform child in go.transform) if (child.gameObject.activeSelf) AwakenTree(child.gameObject);
        }
        static bool IsEngine(Type t) => t.Assembly == typeof(Host).Assembly;
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && (IsEngine(t) || f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType, IsEngine(t)))
                        yield return f;
        }
        static bool Serializable(Type t, bool engine) =>
            engine || t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && IsEngine(t))
            || t.IsDefined(typeof(SerializableAttribute), false) && t.IsClass && !typeof(Delegate).IsAssignableFrom(t)
            || t.IsArray && Serializable(t.GetElementType(), false)
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0], false);
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, Type type)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabledFlag = fb.enabledFlag;
            if (from is Transform ft) { var tt = (Transform)to; tt.localPosition = ft.localPosition; tt.localRotation = ft.localRotation; tt.localScale = ft.localScale; if (ft is RectTransform fr) ((RectTransform)tt).sizeDelta = fr.sizeDelta; return; }
            // Fields declared in engine types are copied by reference, so a clone of an engine
            // component shares its arrays, lists and other objects with the original, where Unity
            // gives the clone its own state; script fields are copied deeply.
            foreach (FieldInfo f in Fields(type)) f.SetValue(to, CopyValue(f.GetValue(from), map, IsEngine(f.DeclaringType)));
        }
        static object CopyValue(object v, Dictionary<Object, Object> map, bool shallow)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Array a when !shallow:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, false), i);
                    return arr;
                case IList l when !shallow && v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) list.Add(CopyValue(e, map, false));
                    return list;
            }
            Type t = v.GetType();
            if (shallow || t.IsValueType) return v;
            object n = Activator.CreateInstance(t, true);
            CopyFields(v, n, map, t);
            return n;
        }
        /// <summary>As Unity's serializer does: serialized strings, arrays, lists and [Serializable] class fields are never null.</summary>
        internal static void FillSerialized(object target)
        {
            Type type = target.GetType();
            if (IsEngine(type)) return;
            foreach (FieldInfo f in Fields(type))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (!typeof(Object).IsAssignableFrom(t) && t.IsClass && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    object n = Activator.CreateInstance(t, true);
                    if (!(n is IList)) FillSerialized(n);
                    f.SetValue(target, n);
                }
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object wait;
        internal float waitStart;
        internal int frame;
        internal bool done;
    }
    public class WaitForSeconds { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForEndOfFrame { }
}
