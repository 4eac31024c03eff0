// Stand-in for the Unity engine's player loop: script messages called by name in Unity's order,
// activation, Find, end-of-frame Destroy, Instantiate with reference remapping, coroutines, Invoke
// and the frame and physics steps. Not Unity; the start (host/) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every GameObject, MonoBehaviour, coroutine, pending Invoke, deferred destroy and
    /// trigger contact in static lists shared by all its methods, and reaches script methods only
    /// by name through reflection, with lookups cached per type, name and argument count. While
    /// BeginLoad calls outnumber EndLoad calls, Awake and OnEnable are held back, and the EndLoad
    /// that brings the count back down wakes the behaviours of each active root and its active
    /// children. Each Frame call runs Start, then as many fixed steps as the scaled time allows,
    /// Update, due Invokes, coroutines, LateUpdate and OnGUI, and last the queued destructions.
    /// </summary>
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float waitUntil;
            public AsyncOperation waitOp;
            public bool done;
        }

        private class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Pending> invokes = new List<Pending>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<(Collider a, Collider b)> contacts = new List<(Collider, Collider)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        private static int loading;
        private static double fixedTime, scaledTime;
        internal static bool inFixedStep;

        public static event Action EveryFrame;
        public static bool QuitRequested { get; private set; }
        public static string Root = ".";

        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent is null && !o.destroyed).ToList();

        public static void BeginLoad() => loading++;

        public static void EndLoad()
        {
            if (--loading > 0) return;
            foreach (var go in objects.ToList())
                if (go.transform.parent is null) Activate(go);
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void InitSerializedFields(object obj)
        {
            for (var t = obj.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(obj) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    var ft = f.FieldType;
                    if (ft.IsArray) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(ft));
                    else if (IsSerializableDictionary(ft)) f.SetValue(obj, Activator.CreateInstance(ft));
                }
            }
        }

        private static bool IsSerializableDictionary(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(SerializableDictionary<,>)) return true;
            return false;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            var comp = (Component)Activator.CreateInstance(type, true);
            comp.gameObject = go;
            if (comp is Transform t)
            {
                var old = go.transform;
                t.localPosition = old.localPosition;
                t.localRotation = old.localRotation;
                t.localScale = old.localScale;
                t.parentTransform = old.parentTransform;
                t.children.AddRange(old.children);
                foreach (var c in old.children) c.parentTransform = t;
                if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = t;
                go.components[go.components.IndexOf(old)] = t;
                go.transform = t;
                return t;
            }
            InitSerializedFields(comp);
            go.components.Add(comp);
            if (comp is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (loading == 0 && go.activeInHierarchy) Wake(mb);
            }
            return comp;
        }

        private static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            foreach (var child in go.transform.children.ToList()) Activate(child.gameObject);
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awakened)
            {
                mb.awakened = true;
                Call(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        /// <summary>OnDisable if OnEnable ran; with stopRoutines, its coroutines end too, as when its object goes inactive.</summary>
        private static void Disable(MonoBehaviour mb, bool stopRoutines)
        {
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, "OnDisable");
            }
            if (stopRoutines) routines.ForEach(r => { if (ReferenceEquals(r.owner, mb)) r.done = true; });
        }

        private static void Sleep(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Disable(mb, true);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelfFlag) Sleep(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (loading > 0 || go.destroyed) return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go);
            else if (!now && wasActive) Sleep(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || loading > 0 || !mb.awakened || mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabledFlag && !mb.enableCalled)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            }
            else if (!mb.enabledFlag) Disable(mb, false);
        }

        private static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methodCache[key] = m;
        }

        internal static bool Call(object target, string name, params object[] args)
        {
            var m = FindMethod(target.GetType(), name, args.Length);
            if (m == null && args.Length > 0)
            {
                m = FindMethod(target.GetType(), name, 0);
                args = new object[0];
            }
            if (m == null) return false;
            try
            {
                var result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void SendMessage(GameObject go, string method, object value)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (value == null) Call(mb, method);
                else Call(mb, method, value);
            }
        }

        public static bool Invoke(GameObject go, string component, string method, object arg)
        {
            object comp = component == "GameObject" ? go : go.components.FirstOrDefault(c => c.GetType().Name == component);
            if (comp == null) return false;
            var m = FindMethod(comp.GetType(), method, arg == null ? 0 : 1);
            if (m == null) return false;
            var p = m.GetParameters();
            object[] args = p.Length == 0 ? new object[0] : new[] { p[0].ParameterType == typeof(Transform) ? Find(arg.ToString())?.transform
                : Convert.ChangeType(arg, p[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
            try { m.Invoke(comp, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static GameObject Find(string path)
        {
            var parts = path.TrimStart('/').Split('/');
            foreach (var go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                var t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.gameObject.name == parts[i];
                }
                if (ok && (!path.StartsWith("/") || t.parent is null)) return go;
            }
            return null;
        }

        /// <summary>
        /// Any tag string is simply compared here, and an unknown tag just gives an empty array,
        /// whereas Unity throws for a tag that is not defined.
        /// </summary>
        internal static GameObject[] FindWithTag(string tag) => objects.Where(o => !o.destroyed && o.activeInHierarchy && o.tag == tag).ToArray();

        public static IEnumerable<T> FindAll<T>() => objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Destroy(Object obj, bool now)
        {
            if (obj is null || obj.destroyed) return;
            if (now) DestroyNow(obj);
            else if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                if (go.activeInHierarchy) Sleep(go);
                foreach (var c in go.components.ToList()) DestroyComponent(c);
                go.transform.parentTransform?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c.gameObject != null) c.gameObject.components.Remove(c);
                DestroyComponent(c);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Disable(mb, true);
                if (mb.awakened) Call(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        internal static Object Instantiate(Object original)
        {
            if (original is ScriptableObject so)
            {
                var copy = so.ShallowCopy();
                copy.name = so.name + "(Clone)";
                Remap(copy, new Dictionary<Object, Object>());
                return copy;
            }
            var rootGo = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(rootGo, map);
            clone.name = rootGo.name + "(Clone)";
            foreach (var comp in map.Values.OfType<Component>().ToList()) Remap(comp, map);
            foreach (var go in map.Values.OfType<GameObject>()) Register(go);
            foreach (var mb in map.Values.OfType<MonoBehaviour>()) behaviours.Add(mb);
            if (loading == 0) Activate(clone);
            return original is GameObject ? clone : map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, activeSelfFlag = src.activeSelfFlag };
            map[src] = go;
            foreach (var c in src.components)
            {
                var copy = (Component)c.ShallowCopy();
                copy.gameObject = go;
                if (copy is Behaviour b) { b.awakened = b.started = b.enableCalled = false; }
                if (copy is Transform t)
                {
                    typeof(Transform).GetField("children", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(t, new List<Transform>());
                    t.parentTransform = null;
                    go.transform = t;
                }
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        private static void Remap(object obj, Dictionary<Object, Object> map)
        {
            for (var t = obj.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "children" && t == typeof(Transform) || f.Name == "parentTransform") continue;
                    var v = f.GetValue(obj);
                    if (v != null) f.SetValue(obj, RemapValue(v, map));
                }
            }
        }

        private static object RemapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array arr)
            {
                var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(RemapValue(arr.GetValue(i), map), i);
                return copy;
            }
            if (v is IDictionary dic && v.GetType().IsGenericType || v is IDictionary && IsSerializableDictionary(v.GetType()))
            {
                var src = (IDictionary)v;
                var copy = (IDictionary)Activator.CreateInstance(v.GetType());
                foreach (DictionaryEntry e in src) copy[RemapValue(e.Key, map)] = e.Value == null ? null : RemapValue(e.Value, map);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(e == null ? null : RemapValue(e, map));
                return copy;
            }
            return v;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return new Coroutine { routine = r };
        }

        internal static void StopCoroutine(Coroutine c)
        {
            if (c?.routine is Routine r) r.done = true;
        }

        private static void Advance(Routine r)
        {
            while (!r.done && r.stack.Count > 0)
            {
                bool moved;
                try { moved = r.stack.Peek().MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    r.done = true;
                    return;
                }
                if (!moved)
                {
                    r.stack.Pop();
                    continue;
                }
                var cur = r.stack.Peek().Current;
                if (cur is WaitForSeconds w) r.waitUntil = Time.time + w.seconds;
                else if (cur is AsyncOperation op) r.waitOp = op;
                else if (cur is IEnumerator nested) { r.stack.Push(nested); continue; }
                return;
            }
            r.done = true;
        }

        private static void StepRoutines()
        {
            foreach (var r in routines.ToList())
            {
                if (r.done) continue;
                if (r.waitOp != null && !r.waitOp.isDone) continue;
                if (Time.time < r.waitUntil) continue;
                r.waitOp = null;
                r.waitUntil = 0;
                Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) =>
            invokes.Add(new Pending { owner = owner, method = method, at = Time.time + delay });

        public static void AddContact(Collider a, Collider b)
        {
            if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) return;
            contacts.Add((a, b));
            Message(a.gameObject, "OnTriggerEnter", b);
            Message(b.gameObject, "OnTriggerEnter", a);
        }

        public static void RemoveContact(Collider a, Collider b)
        {
            contacts.RemoveAll(c => ReferenceEquals(c.a, a) && ReferenceEquals(c.b, b) || ReferenceEquals(c.a, b) && ReferenceEquals(c.b, a));
            if (a.gameObject.activeInHierarchy) Message(a.gameObject, "OnTriggerExit", b);
            if (b.gameObject.activeInHierarchy) Message(b.gameObject, "OnTriggerExit", a);
        }

        public static void Collide(Collider a, Collider b)
        {
            Message(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
            Message(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
        }

        private static void Message(GameObject go, string method, object arg)
        {
            if (go.destroyed) return;
            var outer = inFixedStep;
            inFixedStep = true;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) Call(mb, method, arg);
            inFixedStep = outer;
        }

        public static void Broadcast(string method, params object[] args)
        {
            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && mb.gameObject != null && mb.gameObject.activeInHierarchy) Call(mb, method, args);
        }

        private static void ForEachRunning(string method, bool needStarted = true)
        {
            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && mb.enabledFlag && mb.gameObject.activeInHierarchy && (mb.started || !needStarted)) Call(mb, method);
        }

        private static void RunStarts()
        {
            foreach (var mb in behaviours.ToList())
            {
                if (mb.started || mb.destroyed || !mb.awakened || !mb.enabledFlag || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                Call(mb, "Start");
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            // Time advances by a fixed 1/60 s times timeScale on each call, whatever real time has
            // passed, so at timeScale 1 sixty calls make one second; Unity instead measures the
            // real time between frames.
            Time.deltaTime = (1f / 60f) * Time.timeScale;
            scaledTime += Time.timeScale / 60.0;
            Time.time = (float)scaledTime;
            RunStarts();
            while (fixedTime + Time.fixedDeltaTime <= scaledTime + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                inFixedStep = true;
                ForEachRunning("FixedUpdate");
                foreach (var rb in FindAll<Rigidbody>()) if (rb.gameObject.activeInHierarchy) rb.Step(Time.fixedDeltaTime);
                contacts.RemoveAll(c => !c.a.gameObject.activeInHierarchy || !c.b.gameObject.activeInHierarchy);
                foreach (var c in contacts.ToList())
                {
                    Message(c.a.gameObject, "OnTriggerStay", c.b);
                    Message(c.b.gameObject, "OnTriggerStay", c.a);
                }
                inFixedStep = false;
            }
            ForEachRunning("Update");
            foreach (var p in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(p);
                if (!p.owner.destroyed) Call(p.owner, p.method);
            }
            StepRoutines();
            EveryFrame?.Invoke();
            ForEachRunning("LateUpdate");
            // OnGUI runs once per frame here with no GUI event in between, whereas Unity can call
            // it several times a frame, once per event such as layout and repaint.
            ForEachRunning("OnGUI");
            GUI.clicked = null;
            foreach (var o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            Input.EndFrame();
        }

        public static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal object routine;
    }
}
