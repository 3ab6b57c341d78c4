// Stand-in for the Unity engine's object model: Object, GameObject, Component, MonoBehaviour and
// Transform, living in one static world (see World.cs). No rendering, physics or audio output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objName;
        internal bool destroyed;

        public virtual string name { get { return objName; } set { objName = value; } }

        // A destroyed object equals null and tests false, as in Unity.
        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b) { return (Alive(a) || Alive(b)) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// The original is cast to GameObject, so passing a component throws here, where Unity
        /// copies that component's GameObject and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            int first = World.objects.Count;
            GameObject copy = World.Clone((GameObject)original, null, new Dictionary<Object, Object>());
            // The copy and its children, in creation order.
            foreach (GameObject go in World.objects.GetRange(first, World.objects.Count - first)) World.Wake(go);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in World.objects.ToArray())
                if (go.activeInHierarchy && go.GetComponent(type)) return go.GetComponent(type);
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in World.objects.ToArray())
                if (go.activeInHierarchy && go.GetComponent<T>()) found.Add(go.GetComponent<T>());
            return found.ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component) ? ((Component)target).gameObject : (GameObject)target).keep = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool woken, keep;
        private bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            World.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (!woken) { World.Wake(this); return; }
            // Only this object's own behaviours get OnEnable or OnDisable, enabled or not; Unity
            // also notifies the children whose activeInHierarchy changes and skips disabled
            // behaviours.
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!value) World.StopAll(b, true);
                World.Call(b, value ? "OnEnable" : "OnDisable");
            }
        }

        internal List<MonoBehaviour> Behaviours()
        {
            return components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c);
        }

        public static GameObject Find(string name)
        {
            // Matches the name only; Unity's Find also takes a path of names through the
            // hierarchy, separated by slashes.
            return World.objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            // An unknown tag gives null here, since the tag is only compared as a string; Unity
            // throws for a tag that is not defined.
            return World.objects.Find(go => go.tag == tag && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour b in Behaviours())
            {
                foreach (MethodInfo m in b.GetType().GetMethods(World.Flags))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != methodName || ps.Length > 1) continue;
                    object[] args = new object[ps.Length];
                    if (ps.Length == 1)
                    {
                        Type t = ps[0].ParameterType;
                        object v = value;
                        bool isObject = t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
                        // The host hands an object by its name.
                        if (isObject && v is string) v = Find((string)v);
                        // A parameter of a Component type receives that component of the GameObject passed.
                        if (isObject && v is GameObject && t != typeof(GameObject)) v = ((GameObject)v).GetComponent(t);
                        else if (v != null && !t.IsInstanceOfType(v)) v = Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
                        args[0] = v;
                    }
                    World.Invoke(b, m, args);
                    received = true;
                    break;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal float resumeAt;
        internal bool endOfFrame, done, isInvoke;
        internal int startFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, World.Flags);
            return World.Start(this, methodName, (IEnumerator)World.Invoke(this, m, null));
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return World.Start(this, null, routine); }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in World.routines)
                if (c.owner == this && c.name == methodName && !c.isInvoke) c.done = true;
        }

        public void StopAllCoroutines() { World.StopAll(this, false); }

        public void Invoke(string methodName, float time)
        {
            World.Start(this, methodName, Delayed(methodName, time)).isInvoke = true;
        }

        IEnumerator Delayed(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            World.Call(this, methodName);
        }
    }

    public class Transform : Component
    {
        private Transform parentTf;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        // Rotation and scale are not applied: the world position is the parent's plus the local one.
        public Vector3 position
        {
            get { return parentTf == null ? localPosition : parentTf.position + localPosition; }
            set { localPosition = parentTf == null ? value : value - parentTf.position; }
        }

        public Transform parent
        {
            get { return parentTf; }
            set
            {
                Vector3 world = position;
                if (parentTf != null) parentTf.children.Remove(this);
                parentTf = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        public int childCount { get { return children.Count; } }
        /// <summary>
        /// Looks only at direct children by name; Unity's lookup also follows a slash-separated
        /// path down to grandchildren.
        /// </summary>
        public Transform FindChild(string name) { return children.Find(c => c.name == name); }
        public void Translate(Vector3 translation) { position = position + translation; }
    }
}
