// Stand-in for the Unity engine (not available here): the object model, the behaviour lifecycle
// and the frame loop. Only the members that the game and its example call; the host (example/)
// runs one frame with Engine.Frame and loads scenes through SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => Dead(a) && Dead(b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o) => Engine.doomed.Add(o);

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) =>
            Engine.objects.Where(g => !g.destroyed && (includeInactive || g.activeInHierarchy))
                .SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";
        bool active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Unity adds every component type passed here; this stub only checks for RectTransform
            // to choose the transform and ignores the other types.
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Activate(this, !was);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b && !Engine.loading && activeInHierarchy) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the named method on every behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
            {
                var m = Engine.Method(b.GetType(), methodName, 1) ?? Engine.Method(b.GetType(), methodName, 0);
                if (m == null) continue;
                received = true;
                Engine.Invoke(b, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        /// <summary>
        /// Unity's Find also accepts a slash-separated hierarchy path; this stub compares the whole
        /// argument with each object's own name.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObject.SendMessage(methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, null, options);
    }

    public class Behaviour : Component { }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal float resumeAt;
        internal bool done;
    }

    /// <summary>
    /// Unlike Unity's MonoBehaviour, this one has no enabled flag, so a behaviour runs whenever its
    /// object is active in the hierarchy.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.coroutines.ForEach(c => c.done |= c.owner == this);
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    /// <summary>The frame loop, driven by the host.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour b, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static bool loading;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        /// <summary>An exception in a script is logged and the frame goes on, as in Unity.</summary>
        internal static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static void Call(MonoBehaviour b, string name)
        {
            var m = Method(b.GetType(), name, 0);
            if (m != null) Invoke(b, m, null);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            Call(b, "OnEnable");
        }

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => Tree(c.gameObject)));

        internal static void Activate(GameObject root, bool on)
        {
            if (loading) return;
            foreach (var b in Tree(root).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
            {
                if (on) Wake(b);
                else { Call(b, "OnDisable"); b.StopAllCoroutines(); }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            Step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Debug.LogException(e); return; }
            c.waitFor = c.routine.Current;
            if (c.waitFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
        }

        /// <summary>
        /// Unity runs a yielded IEnumerator as a nested coroutine and waits for it to finish; here
        /// any value other than WaitForSeconds or a Coroutine, an IEnumerator included, just
        /// resumes on the next frame.
        /// </summary>
        static bool Ready(Coroutine c) => c.waitFor switch
        {
            WaitForSeconds _ => Time.time >= c.resumeAt,
            Coroutine inner => inner.done,
            _ => true,
        };

        static bool Running(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var b in live)
                if (!b.started && Running(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in live) if (b.started && Running(b)) Call(b, "Update");
            foreach (var due in invokes.Where(i => Time.time >= i.at).ToArray())
            {
                invokes.Remove(due);
                if (!due.b.destroyed) Call(due.b, due.method);
            }
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!Running(c.owner)) c.done = true;
                else if (Ready(c)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var b in live) if (b.started && Running(b)) Call(b, "LateUpdate");
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (var o in doomed.ToArray()) Kill(o);
            doomed.Clear();
            if (SceneManagement.SceneManager.pending is int scene)
            {
                SceneManagement.SceneManager.pending = null;
                foreach (var g in objects.ToArray()) Kill(g);
                loading = true;
                try { SceneManagement.SceneManager.scenes[scene](); }
                finally { loading = false; }
                foreach (var b in Object.FindObjectsOfType<MonoBehaviour>()) Wake(b);
            }
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var c in g.transform.children.ToArray()) Kill(c.gameObject);
                foreach (var c in g.components.ToArray()) Kill(c);
                g.transform.SetParent(null, false);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                // Unity also calls OnDestroy on an awoken behaviour that is destroyed; this stub
                // calls only OnDisable, and only while the behaviour is running.
                if (c is MonoBehaviour b && b.awoken && Running(b)) Call(b, "OnDisable");
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Each scene's builder, registered by the host; it creates the scene's objects.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int? pending;
        /// <summary>Loads at the end of the frame: the old scene's objects are destroyed, then the new ones wake.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    }
}
