// Stands in for the Unity engine: objects, components, the lifecycle, coroutines, invokes and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        string mName;
        internal bool mDestroyed;
        public virtual string name { get { return mName; } set { mName = value; } }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool Dead(Object o) { return (object)o == null || o.mDestroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || o == null && Dead(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (Dead(obj)) return;
            EngineLoop.sDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject.mKeep = true;
        }
        /// <summary>
        /// FindObjectsOfType&lt;GameObject&gt; also returns inactive GameObjects here, because only
        /// components are filtered by activeInHierarchy. Unity's FindObjectsOfType leaves inactive
        /// objects out.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineLoop.sBehaviours.OfType<T>().Concat(GameObject.sAll.OfType<T>())
                .Where(o => !Dead(o) && (!(o is Component c) || (c.gameObject != null && c.gameObject.activeInHierarchy))).ToArray();
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static Object Instantiate(Object original) { return Clone(original, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent); }

        static Object Clone(Object original, Transform parent)
        {
            GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
            if (src == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (var kv in map.ToList()) if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map);
            if (parent != null) root.transform.mParent = parent.transform.Attach(root.transform);
            EngineLoop.Activate(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { mActive = src.mActive };
            map[src] = go;
            foreach (Component c in src.mComponents)
            {
                Component copy = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (copy is Transform t)
                {
                    var s = (RectTransform)c;
                    t.localPosition = s.localPosition; t.localScale = s.localScale; ((RectTransform)t).sizeDelta = s.sizeDelta;
                }
                else { copy.gameObject = go; go.mComponents.Add(copy); }
                map[c] = copy;
            }
            foreach (Transform child in src.transform.mChildren.ToArray())
            {
                GameObject cg = CloneTree(child.gameObject, map);
                cg.transform.mParent = go.transform.Attach(cg.transform);
            }
            return go;
        }

        /// <summary>Copies the fields Unity serializes (public ones, and all of the engine's own), pointing references inside the clone at the clones.</summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields marked [SerializeField] are skipped here, although Unity
                    // serializes and copies them. A field that refers to a plain [Serializable]
                    // class keeps pointing at the original's instance, where Unity's Instantiate
                    // gives the clone its own copy.
                    if (!f.IsPublic && t.Namespace?.StartsWith("UnityEngine") != true || f.IsDefined(typeof(NonSerializedAttribute)) || t == typeof(MonoBehaviour)) continue;
                    object v = f.GetValue(from);
                    if (v is UnityEvent e) v = e.Copy();
                    else if (v is Array a) { var b = (Array)a.Clone(); for (int i = 0; i < b.Length; i++) b.SetValue(Map(b.GetValue(i), map), i); v = b; }
                    else if (v is IList l && v.GetType().IsGenericType)
                    {
                        var m = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object x in l) m.Add(Map(x, map));
                        v = m;
                    }
                    else v = Map(v, map);
                    f.SetValue(to, v);
                }
        }
        static object Map(object x, Dictionary<object, object> map) { return x != null && map.TryGetValue(x, out object n) ? n : x; }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> sAll = new List<GameObject>();
        /// <summary>The live GameObjects in creation order.</summary>
        public static IReadOnlyList<GameObject> All { get { return sAll; } }
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActive = true, mKeep;
        public RectTransform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here. In Unity, a plain GameObject has a
            // Transform, and only UI objects have a RectTransform.
            transform = new RectTransform { gameObject = this };
            mComponents.Add(transform);
            sAll.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActive; } }
        public bool activeInHierarchy { get { return !mDestroyed && mActive && (transform.mParent == null || transform.mParent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value)
        {
            if (mActive == value) return;
            var before = EngineLoop.Snapshot(this);
            mActive = value;
            EngineLoop.Changed(before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            mComponents.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) EngineLoop.Wake(mb);
            return c;
        }
        public T GetComponent<T>() { return mComponents.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool all, List<T> list)
        {
            if (!all && !go.activeInHierarchy) return;
            list.AddRange(go.mComponents.OfType<T>());
            foreach (Transform c in go.transform.mChildren) Collect(c.gameObject, all, list);
        }

        /// <summary>The first active GameObject with that name (Unity's path form "a/b" matches by the last part).</summary>
        public static GameObject Find(string name)
        {
            string last = name.Substring(name.LastIndexOf('/') + 1);
            return sAll.FirstOrDefault(g => g.name == last && g.activeInHierarchy);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            bool any = false;
            foreach (var mb in mComponents.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = EngineLoop.Method(mb.GetType(), methodName);
                if (m == null) continue;
                any = true;
                ParameterInfo[] ps = m.GetParameters();
                // A string value is converted here to the parameter's type, so "3" can reach an
                // int parameter. Unity's SendMessage does no such conversion.
                object[] args = ps.Length == 0 ? null : new[] { value is string s && ps[0].ParameterType != typeof(string) && ps[0].ParameterType != typeof(object)
                    ? Convert.ChangeType(s, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : value };
                EngineLoop.Call(mb, m, args);
            }
            if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject?.transform; } }
        public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; else base.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get { return mParent; } set { SetParent(value); } }
        public Transform root { get { return mParent == null ? this : mParent.root; } }
        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int index) { return mChildren[index]; }
        public IEnumerator GetEnumerator() { return mChildren.ToList().GetEnumerator(); }
        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// worldPositionStays is ignored here, so localPosition stays as it was. Unity, when it is
        /// true, changes the local position so that the world position stays the same.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var before = EngineLoop.Snapshot(gameObject);
            mParent?.mChildren.Remove(this);
            mParent = p?.Attach(this);
            EngineLoop.Changed(before);
        }
        internal Transform Attach(Transform child) { mChildren.Add(child); return this; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;
        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (this is MonoBehaviour mb && mb.mAwoken && gameObject != null && gameObject.activeInHierarchy)
                    EngineLoop.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mStarted;
        public MonoBehaviour() { EngineLoop.sBehaviours.Add(this); }

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.sInvokes.Add(new EngineLoop.Pending { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }
        public bool IsInvoking(string methodName) { return EngineLoop.sInvokes.Any(p => p.owner == (object)this && p.method == methodName); }
        public void CancelInvoke(string methodName) { EngineLoop.sInvokes.RemoveAll(p => p.owner == (object)this && p.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (gameObject != null && !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            EngineLoop.sCoroutines.Add(c);
            EngineLoop.Advance(c);
            return c;
        }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float resume;
        internal int frame;
        internal bool done;
        internal Coroutine parent;
    }

    /// <summary>The frame loop: fixed steps of virtual time, no sleeping.</summary>
    public static class EngineLoop
    {
        public const float Step = 0.02f;
        internal class Pending { public MonoBehaviour owner; public string method; public float due, rate; }
        internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        internal static readonly List<Pending> sInvokes = new List<Pending>();
        internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
        internal static long sFrame;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> sMethods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        const float Eps = 1e-4f;

        /// <summary>Runs frames for that many seconds of virtual time.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / Step - 1e-3); n > 0; n--) Frame();
        }

        /// <summary>Runs one frame: Start, fixed-update waits, Update, invokes, coroutines, OnGUI, end of frame, destroys, scene load.</summary>
        public static void Frame()
        {
            // FixedUpdate and LateUpdate are never sent here, unlike Unity. OnGUI is sent once a
            // frame, where Unity may call it several times a frame, once for each GUI event.
            Time.deltaTime = Step;
            Input.sDown.Clear(); Input.sDown.UnionWith(Input.sNext); Input.sNext.Clear();
            for (int round = 0; round < 10; round++)
            {
                var starting = sBehaviours.Where(b => !b.mStarted && b.mAwoken && Live(b)).ToList();
                if (starting.Count == 0) break;
                foreach (var b in starting) if (!b.mStarted && Live(b)) { b.mStarted = true; Send(b, "Start"); }
            }
            Resume(c => c.wait is WaitForFixedUpdate && c.frame < sFrame);
            foreach (var b in sBehaviours.ToArray()) if (b.mStarted && Live(b)) Send(b, "Update");
            foreach (var p in sInvokes.Where(p => p.due <= Time.time + Eps).ToList())
            {
                if (!sInvokes.Contains(p)) continue;
                if (p.rate > 0) p.due += p.rate; else sInvokes.Remove(p);
                MethodInfo m = Method(p.owner.GetType(), p.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
                else if (!p.owner.mDestroyed) Call(p.owner, m, null);
            }
            Resume(c => c.wait is WWW w ? w.Wait() : c.frame < sFrame && (c.wait == null || c.wait is WaitForSeconds && c.resume <= Time.time + Eps));
            foreach (var b in sBehaviours.ToArray()) if (b.mStarted && Live(b)) Send(b, "OnGUI");
            Resume(c => c.wait is WaitForEndOfFrame);
            foreach (var d in sDestroys.Where(d => d.Value <= Time.time + Eps).ToList()) { sDestroys.Remove(d); DestroyNow(d.Key); }
            SceneManagement.SceneManager.Flush();
            Input.sDown.Clear();
            sFrame++;
            Time.time = (float)(sFrame * (double)Step);
        }

        /// <summary>Destroys every object (kept ones too) and drops pending work; keeps scene builders and PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.sAll.Where(g => g.transform.mParent == null).ToList()) DestroyNow(go);
            foreach (var go in GameObject.sAll) { go.mDestroyed = true; foreach (var c in go.mComponents) c.mDestroyed = true; }
            foreach (var b in sBehaviours) b.mDestroyed = true;
            GameObject.sAll.Clear(); sBehaviours.Clear(); sInvokes.Clear(); sCoroutines.Clear(); sDestroys.Clear();
            SceneManagement.SceneManager.sPending = null;
            SceneManagement.SceneManager.sActive = "";
            Input.sDown.Clear(); Input.sNext.Clear(); GUILayout.sPressed.Clear();
            sFrame = 0; Time.time = 0;
            Random.InitState(0);
        }

        static bool Live(MonoBehaviour b) { return !b.mDestroyed && b.enabled && b.gameObject != null && b.gameObject.activeInHierarchy; }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var c in sCoroutines.ToArray())
                if (!c.done && !(c.wait is Coroutine) && ready(c)) Advance(c);
            sCoroutines.RemoveAll(c => c.done);
        }

        internal static void Advance(Coroutine c)
        {
            object cur;
            try
            {
                if (c.done || c.owner.mDestroyed || !c.routine.MoveNext()) { Finish(c); return; }
                cur = c.routine.Current;
            }
            catch (Exception e) { Debug.LogError(e); Finish(c); return; }
            if (cur is IEnumerator inner) cur = c.owner.StartCoroutine(inner);
            c.wait = cur; c.frame = (int)sFrame;
            if (cur is WaitForSeconds w) c.resume = Time.time + w.seconds;
            if (cur is Coroutine child)
            {
                if (child.done) Advance(c); else child.parent = c;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            Coroutine p = c.parent;
            if (p != null && !p.done && p.wait == (object)c) Advance(p);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!sMethods.TryGetValue(type, out var byName)) sMethods[type] = byName = new Dictionary<string, MethodInfo>();
            if (!byName.TryGetValue(name, out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                byName[name] = m;
            }
            return m;
        }

        internal static void Send(MonoBehaviour b, string message)
        {
            MethodInfo m = Method(b.GetType(), message);
            if (m != null && m.GetParameters().Length == 0) Call(b, m, null);
        }

        internal static void Call(MonoBehaviour b, MethodInfo m, object[] args)
        {
            if (m == null) return;
            try
            {
                object r = m.Invoke(b, args);
                if (r is IEnumerator e) b.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.mAwoken) { b.mAwoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.mDestroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        static void Tree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform c in go.transform.mChildren) Tree(c.gameObject, list);
        }

        internal static List<KeyValuePair<GameObject, bool>> Snapshot(GameObject go)
        {
            var list = new List<GameObject>();
            Tree(go, list);
            return list.Select(g => new KeyValuePair<GameObject, bool>(g, g.activeInHierarchy)).ToList();
        }

        internal static void Changed(List<KeyValuePair<GameObject, bool>> before)
        {
            foreach (var kv in before)
            {
                GameObject g = kv.Key;
                if (g.mDestroyed || kv.Value == g.activeInHierarchy) continue;
                foreach (var mb in g.mComponents.OfType<MonoBehaviour>().ToArray())
                {
                    if (g.activeInHierarchy) { Wake(mb); continue; }
                    if (mb.mAwoken && mb.enabled) Send(mb, "OnDisable");
                    foreach (var c in sCoroutines) if (c.owner == (object)mb) c.done = true;
                }
            }
        }

        /// <summary>Wakes a new tree (a clone) as if it had just been activated.</summary>
        internal static void Activate(GameObject root)
        {
            Changed(Snapshot(root).Select(kv => new KeyValuePair<GameObject, bool>(kv.Key, false)).ToList());
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.mDestroyed) return;
            if (obj is Transform t) obj = t.gameObject;
            if (obj is GameObject go)
            {
                var list = new List<GameObject>();
                Tree(go, list);
                foreach (var g in list)
                    foreach (var c in g.mComponents.ToArray()) DestroyComponent(c, g.activeInHierarchy);
                foreach (var g in list) { g.mDestroyed = true; GameObject.sAll.Remove(g); }
                go.transform.mParent?.mChildren.Remove(go.transform);
                go.transform.mParent = null;
            }
            else if (obj is Component c)
            {
                DestroyComponent(c, c.gameObject != null && c.gameObject.activeInHierarchy);
                c.gameObject?.mComponents.Remove(c);
            }
            else obj.mDestroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.mAwoken && mb.enabled && active) Send(mb, "OnDisable");
                if (mb.mAwoken) Send(mb, "OnDestroy");
                sBehaviours.Remove(mb);
                sInvokes.RemoveAll(p => p.owner == (object)mb);
                foreach (var co in sCoroutines) if (co.owner == (object)mb) co.done = true;
            }
            c.mDestroyed = true;
        }

        internal static void UnloadScene()
        {
            foreach (var go in GameObject.sAll.Where(g => g.transform.mParent == null && !g.mKeep).ToList()) DestroyNow(go);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// Neither UnityEvent here has RemoveListener, and the generic one below has no
    /// RemoveAllListeners either; Unity's events have both.
    /// </summary>
    public class UnityEvent
    {
        List<UnityAction> mCalls = new List<UnityAction>();
        public void AddListener(UnityAction call) { mCalls.Add(call); }
        public void RemoveAllListeners() { mCalls.Clear(); }
        public void Invoke() { foreach (var a in mCalls.ToArray()) a(); }
        internal UnityEvent Copy()
        {
            var e = (UnityEvent)MemberwiseClone();
            e.mCalls = new List<UnityAction>(mCalls);
            return e;
        }
    }

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> mCalls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { mCalls.Add(call); }
        public void Invoke(T0 arg0) { foreach (var a in mCalls.ToArray()) a(arg0); }
    }
}
