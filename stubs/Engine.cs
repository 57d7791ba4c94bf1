/*
 * Stand-in for the Unity engine's object model: objects, game objects, components, behaviours and
 * the frame loop that wakes, starts and updates them, runs Invoke and coroutines by scaled time and
 * destroys objects at the end of the frame. Nothing is rendered. Engine.Step runs one frame; the
 * player and the tests drive it.
 */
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
        internal bool destroyed;
        string name_;

        public virtual string name
        {
            get { return name_; }
            set { name_ = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // A destroyed object compares equal to null and is false as a bool, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Gives the bare name in this stub. Unity's Object.ToString also appends the type in
        /// parentheses, as in "Canvas (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        internal Object CloneShallow()
        {
            return (Object)MemberwiseClone();
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!IsNull(obj))
                Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Engine.time + t));
        }

        /// <summary>
        /// The body is empty in this stub. Unity keeps the object alive across scene loads, and
        /// nothing here loads scenes.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.Clone(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (copy.activeInHierarchy)
                Engine.Activate(copy);
            return (T)map[original];
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.SceneObjects().SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool activeSelf_ = true;
        /// <summary>
        /// In this stub any string can be set as a tag, and FindGameObjectsWithTag gives an empty
        /// array for a tag no object has. Unity throws for a tag that is not defined in the
        /// project, both when it is set and when it is searched for.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every new object gets a RectTransform in this stub. Unity gives a new GameObject a
            // plain Transform unless a UI component needs a RectTransform.
            Attach(new RectTransform());
            Engine.roots.Add(this);
        }

        internal GameObject(string name, bool unlisted)
        {
            this.name = name;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelf_; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return activeSelf_ && !destroyed && (parent == null ? !isPrefab : parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf_)
                return;
            bool was = activeInHierarchy;
            activeSelf_ = value;
            if (!was && activeInHierarchy)
                Engine.Activate(this);
            else if (was && !activeInHierarchy)
                Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy)
                Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.SceneObjects().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Engine.Tree(gameObject).Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }
    }

    public class Behaviour : Component
    {
        bool enabled_ = true;

        public bool enabled
        {
            get { return enabled_; }
            set
            {
                if (value == enabled_)
                    return;
                enabled_ = value;
                var mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && gameObject.activeInHierarchy)
                    Engine.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal double wakeTime;
        internal int wakeFrame;
        internal bool stopped;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, at = Engine.time + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(t => t.owner == this);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(t => t.owner == this && t.method == methodName);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Begin((IEnumerator)Engine.Find(GetType(), methodName, 0).Invoke(this, null), methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        Coroutine Begin(IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = this, name = name, routine = routine };
            Engine.coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Engine.coroutines.Where(c => c.owner == this && c.name == methodName))
                co.stopped = true;
        }
    }

    /// <summary>
    /// The frame loop and the scene: what Unity's player does between frames.
    /// </summary>
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float rate;
        }

        /// <summary>Unscaled length of one frame, in seconds.</summary>
        public static float frameTime = 0.02f;
        internal static double time;
        internal static int frame;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Timer> invokes = new List<Timer>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        const double Epsilon = 1e-4;

        /// <summary>A template that never wakes, updates or shows up in a find; Instantiate copies it.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.isPrefab = true;
            roots.Remove(go);
            return go;
        }

        /// <summary>Runs one frame: starts, updates, due Invokes and coroutines, then destroys.</summary>
        public static void Step()
        {
            frame++;
            time += Time.deltaTime;
            FlushDestroys();
            List<MonoBehaviour> pending;
            while ((pending = Behaviours().Where(b => !b.started && b.enabled).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in pending.Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed)
                    Send(b, "Update");
            }
            foreach (Timer t in invokes.Where(t => t.at <= time + Epsilon).OrderBy(t => t.at).ToList())
            {
                if (!invokes.Contains(t))
                    continue;
                if (t.rate < 0)
                    invokes.Remove(t);
                else
                    t.at += t.rate;
                if (t.owner)
                    Send(t.owner, t.method);
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.wakeFrame <= frame && co.wakeTime <= time + Epsilon)
                    Advance(co);
            }
            FlushDestroys();
        }

        /// <summary>Runs frames for that much game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / frameTime - Epsilon);
            for (int i = 0; i < frames; i++)
                Step();
        }

        /// <summary>Destroys the whole scene and resets the clock, so a new game can be built.</summary>
        public static void Clear()
        {
            foreach (GameObject go in roots.ToList())
                DestroyNow(go);
            roots.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            time = 0;
            frame = 0;
            Time.timeScale = 1f;
            Input.mousePosition = Vector3.zero;
            Random.InitState(0);
        }

        /// <summary>Input: calls every active, enabled handler of that kind on the object.</summary>
        public static void SendInput<T>(GameObject target, Action<T> call)
        {
            // Only handlers on the target itself are called, unlike Unity's event system. Unity
            // passes a pointer event up to the nearest parent that has a handler when the hit
            // object has none.
            foreach (T handler in target.GetComponents<T>())
            {
                if (target.activeInHierarchy && (handler as Behaviour)?.enabled != false)
                    Catch(() => call(handler));
            }
        }

        /// <summary>
        /// A trigger message between two objects: every behaviour of each gets it, with the other's
        /// collider, while both are active and have an enabled Collider2D.
        /// </summary>
        public static void Touch(GameObject a, GameObject b, string message)
        {
            // No Rigidbody2D is needed in this stub: two enabled Collider2D are enough. Unity
            // raises trigger messages only when at least one of the two objects has a Rigidbody2D.
            Collider2D ca = EnabledCollider(a), cb = EnabledCollider(b);
            if (ca == null || cb == null)
                return;
            foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>())
                Send(m, message, cb);
            foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>())
                Send(m, message, ca);
        }

        static Collider2D EnabledCollider(GameObject go)
        {
            return go.activeInHierarchy ? go.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled) : null;
        }

        internal static void Print(string line)
        {
            Console.WriteLine(line);
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
            {
                foreach (GameObject go in Tree(child.gameObject))
                    yield return go;
            }
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return roots.ToList().SelectMany(Tree).Where(g => g.activeInHierarchy);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + "." + name + "/" + args;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
                }
                methods[key] = found;
            }
            return found;
        }

        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), message, args.Length);
            if (m != null)
                Catch(() => m.Invoke(target, args));
        }

        static void Catch(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Print("[error] " + e.GetType().Name + ": " + e.Message);
            }
        }

        internal static void Wake(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null)
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed)
                Send(mb, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
                Wake(c);
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                    Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.enabled && mb.awoken)
                    Send(mb, "OnDisable");
                foreach (Coroutine co in coroutines.Where(co => co.owner == mb))
                    co.stopped = true;
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
            }
        }

        internal static void Advance(Coroutine co)
        {
            bool more = false;
            if (!co.stopped && co.owner)
                Catch(() => more = co.routine.MoveNext());
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, including a
            // nested coroutine or WaitForEndOfFrame, resumes it on the next frame. Unity waits for
            // a nested coroutine to finish and for the end of the frame.
            var wait = co.routine.Current as WaitForSeconds;
            co.wakeTime = time + (wait != null ? wait.seconds : 0);
            co.wakeFrame = frame + 1;
        }

        static void FlushDestroys()
        {
            foreach (KeyValuePair<Object, double> d in destroys.Where(d => d.Value <= time + Epsilon).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            var go = obj as GameObject;
            var component = obj as Component;
            if (go != null)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                foreach (GameObject g in Tree(go).ToList())
                {
                    foreach (Component c in g.components.ToList())
                        Remove(c);
                    g.destroyed = true;
                }
                go.transform.Detach();
                roots.Remove(go);
            }
            else if (component != null)
            {
                var mb = component as MonoBehaviour;
                if (mb != null && mb.enabled && mb.awoken && component.gameObject.activeInHierarchy)
                    Send(mb, "OnDisable");
                Remove(component);
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        static void Remove(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null && mb.awoken)
                Send(mb, "OnDestroy");
            c.destroyed = true;
            invokes.RemoveAll(t => t.owner == c);
            coroutines.RemoveAll(co => co.owner == c);
        }

        /// <summary>
        /// Copies an object with its children and components; references inside the copy that
        /// pointed into the original point at the copy.
        /// </summary>
        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Value is Component && !(pair.Value is Transform))
                    Repoint(pair.Value, map);
            }
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, true);
            copy.tag = source.tag;
            copy.activeSelf_ = source.activeSelf;
            var t = new RectTransform();
            copy.Attach(t);
            t.localPosition = source.transform.localPosition;
            t.localScale = source.transform.localScale;
            t.eulerAngles = source.transform.eulerAngles;
            map[source] = copy;
            map[source.transform] = t;
            foreach (Component c in source.components.Skip(1))
            {
                // MemberwiseClone copies every field, private ones too, and Repoint only redirects
                // Unity objects, Unity object arrays and UnityEvents. Lists, other arrays and
                // plain class instances stay shared with the original. Unity's Instantiate copies
                // only serialized fields and gives the copy its own serialized lists and classes.
                var cc = (Component)c.CloneShallow();
                var mb = cc as MonoBehaviour;
                if (mb != null)
                    mb.awoken = mb.started = false;
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(t, false);
            return copy;
        }

        static void Repoint(Object target, Dictionary<Object, Object> map)
        {
            for (Type type = target.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(target);
                    Object o = value as Object;
                    Array array = value as Array;
                    UnityEvent e = value as UnityEvent;
                    if (!ReferenceEquals(o, null) && map.ContainsKey(o))
                        f.SetValue(target, map[o]);
                    else if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            Object item = copy.GetValue(i) as Object;
                            if (!ReferenceEquals(item, null) && map.ContainsKey(item))
                                copy.SetValue(map[item], i);
                        }
                        f.SetValue(target, copy);
                    }
                    else if (e != null)
                        f.SetValue(target, e.Copy(map));
                }
            }
        }
    }
}
