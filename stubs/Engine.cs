// Stand-in for the Unity engine's object model and frame loop: Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour, coroutines and scene loading. Not Unity: a plain loop that
// the host (example/ or the tests) drives through Engine, so the game's scripts can run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static void DestroyImmediate(Object obj)
        {
            // Destroying a component here destroys its whole GameObject, whereas Unity removes
            // only that component.
            if (obj is Component c) obj = c.gameObject;
            if (obj is GameObject go) Engine.Destroy(go);
            else if (obj) obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj is Component c ? c.gameObject : obj as GameObject;
            while (go.transform.parent) go = go.transform.parent.gameObject;
            go.keep = true;
        }

        public static Object FindObjectOfType(Type type) =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Activation only wakes pending Awakes, and deactivation only stops coroutines; unlike
            // Unity, no OnEnable or OnDisable message is sent.
            if (value) Engine.WakePending();
            else Engine.StopInactiveCoroutines();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Engine.Added(c);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            // Children are searched whether active or not, whereas Unity's GetComponentInChildren
            // skips inactive objects by default.
            foreach (var child in transform.children)
                if (found == null) found = child.GetComponentInChildren<T>();
            return found;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Position is stored per object, so moving or rotating a parent leaves its children where
        /// they were, unlike Unity's world positions.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Only a direct child's name matches, whereas Unity's Find also accepts a path such as
        /// a/b.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class Behaviour : Component
    {
        internal bool started;
        /// <summary>
        /// A plain flag here: changing it sends no OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName)
        {
            var co = StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
            co.methodName = methodName;
            return co;
        }

        /// <summary>Stops every coroutine this behaviour started by that method name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (var co in Engine.coroutines)
                if (co.owner == this && co.methodName == methodName) co.done = true;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal long readyFrame;
        internal double readyTime, readyRealtime;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    /// <summary>The host's side of the stand-in engine: scenes, frames and messages.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static long frame;
        internal static double time, realtime;
        internal static int pendingScene = -1;
        static bool building;

        /// <summary>Exceptions thrown by scripts, logged as Unity's console would and kept here.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void RegisterScene(int buildIndex, Action builder) => builders[buildIndex] = builder;

        /// <summary>Destroys every object, even kept ones, and clears the clock and the ad networks.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) Destroy(go);
            objects.Clear(); components.Clear(); coroutines.Clear();
            frame = 0; time = realtime = 0; pendingScene = -1; QuitRequested = false; Errors.Clear();
            Time.timeScale = 1; Time.deltaTime = 0; Input.touches = new Touch[0];
            AudioListener.pause = false; RenderSettings.ambientIntensity = 1;
            StandIn.AdNetwork.Reset();
        }

        /// <summary>Loads a scene now: unkept objects go, then the builder runs and its objects wake.</summary>
        public static void LoadScene(int buildIndex)
        {
            foreach (var go in objects.Where(o => !o.keep && !o.transform.parent).ToList()) Destroy(go);
            building = true;
            try { builders[buildIndex](); }
            finally { building = false; }
            WakePending();
        }

        /// <summary>One frame of the given real length: Start, Update, coroutines, then a requested load.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            realtime += seconds;
            var behaviours = components.OfType<Behaviour>().ToList();
            foreach (var b in behaviours)
                if (Runs(b) && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (var b in behaviours)
                if (Runs(b) && b.started) Send(b, "Update");
            foreach (var co in coroutines.ToList())
                if (!co.done && co.owner.enabled && frame > co.readyFrame && time >= co.readyTime && realtime >= co.readyRealtime)
                    Step(co);
            coroutines.RemoveAll(c => c.done);
            if (pendingScene >= 0)
            {
                int scene = pendingScene;
                pendingScene = -1;
                LoadScene(scene);
            }
        }

        static bool Runs(Behaviour b) => b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        /// <summary>Calls a message such as Awake, Start, Update or OnTriggerEnter when the script has it.</summary>
        public static void Send(Component target, string message, params object[] args)
        {
            var method = Method(target.GetType(), message);
            if (method == null) return;
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Log(e.InnerException); }
        }

        internal static void Log(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var found))
            {
                for (var t = type; found == null && t != null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                methods[(type, name)] = found;
            }
            return found;
        }

        internal static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Log(e); more = false; }
            co.done = !more;
            if (!more) return;
            co.readyFrame = frame;
            // Only WaitForSeconds and WaitForSecondsRealtime delay a coroutine. Any other yielded
            // value resumes it the next frame, including a nested Coroutine that Unity would wait
            // on until it finishes.
            co.readyTime = co.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
            co.readyRealtime = co.routine.Current is WaitForSecondsRealtime r ? realtime + r.seconds : 0;
        }

        internal static void Added(Component c)
        {
            components.Add(c);
            if (!building) WakePending();
        }

        internal static void WakePending()
        {
            if (building) return;
            foreach (var c in components.ToList())
                if (!c.awoken && !c.destroyed && c.gameObject.activeInHierarchy)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (var co in coroutines)
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
        }

        internal static void Destroy(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) Destroy(child.gameObject);
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            objects.Remove(go);
            components.RemoveAll(c => ReferenceEquals(c.gameObject, go));
            go.transform.parent = null;
            StopInactiveCoroutines();
        }
    }
}
