// Stand-in of Unity's object model (Object, GameObject, Component, Transform, MonoBehaviour): no engine, only what src/ and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum FindObjectsSortMode { None }

    public class Object
    {
        static int nextId;
        internal int id = NextId();
        internal static int NextId() => ++nextId;
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }
        public int GetInstanceID() => id;

        static bool Dead(Object o) => o is null || o.destroyed;
        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && Dead(this);
        public override int GetHashCode() => id;
        public override string ToString() => name;

        public static void Destroy(Object o) => EngineHost.Destroy(o);
        public static void DontDestroyOnLoad(Object o)
        {
            var g = o is Component c ? c.gameObject : o as GameObject;
            if (g != null) g.kept = true;
        }
        /// <summary>
        /// The rotation argument is ignored and the clone gets only the position, unlike Unity,
        /// which applies both to the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var g = EngineHost.Clone(original is Component c ? c.gameObject : original as GameObject, position);
            return original is Component k ? (T)(Object)g.GetComponent(k.GetType()) : (T)(Object)g;
        }
        public static T FindObjectOfType<T>() where T : Object => EngineHost.Live<T>().FirstOrDefault();
        public static T FindAnyObjectByType<T>() where T : Object => FindObjectOfType<T>();
        public static T[] FindObjectsOfType<T>() where T : Object => EngineHost.Live<T>().ToArray();
        public static T[] FindObjectsByType<T>(FindObjectsSortMode mode) where T : Object => FindObjectsOfType<T>();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, live = true, kept;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; }

        /// <summary>
        /// With no name given the object is called "GameObject", unlike Unity, whose default name
        /// is "New Game Object".
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.Register(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        public void SetActive(bool value)
        {
            if (value == active) return;
            var before = Tree().Select(g => (g, g.activeInHierarchy)).ToList();
            active = value;
            foreach (var (g, was) in before) EngineHost.ActiveChanged(g, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            EngineHost.Added(c);
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponentsInChildren<T>() =>
            Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.Where(c => !c.destroyed).OfType<T>()).ToArray();
        /// <summary>
        /// Any string is compared, with no check that the tag is defined, unlike Unity, which
        /// reports an error for an undefined tag.
        /// </summary>
        public bool CompareTag(string t) => tag == t;
        public static GameObject FindGameObjectWithTag(string t) =>
            EngineHost.Live<Transform>().Select(x => x.gameObject).FirstOrDefault(g => g.tag == t);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentsInChildren<T>().FirstOrDefault();

        internal Component CloneRaw()
        {
            var c = (Component)MemberwiseClone();
            c.id = NextId();
            c.destroyed = false;
            if (c is MonoBehaviour m) m.awakened = m.started = false;
            c.AfterClone();
            return c;
        }
        /// <summary>Lets a stand-in component copy the state that it must not share with its original.</summary>
        internal virtual void AfterClone() { }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 forward = Vector3.forward;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        /// <summary>
        /// Local position is kept, so the world position moves with the new parent, unlike Unity,
        /// whose SetParent and parent setter keep the world position.
        /// </summary>
        public void SetParent(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }
        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            // World position combines parent positions and scales only; there is no rotation,
            // unlike Unity's Transform.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 s = parent.lossyScale, d = value - parent.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
        /// <summary>
        /// Only the forward field changes; Unity's LookAt sets the rotation, from which its forward
        /// direction follows.
        /// </summary>
        public void LookAt(Vector3 target) => forward = (target - position).normalized;
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started;
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => EngineHost.CancelInvoke(this, methodName);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double until;
        internal int frame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
