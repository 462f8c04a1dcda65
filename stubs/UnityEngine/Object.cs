// Stand-in for the Unity engine: objects, game objects and components, written from the
// game's calls. Not the engine; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            if (a is null) return b is null || b.destroyed;
            if (b is null) return a.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Host.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Instantiate(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Host.Instantiate(original, position, rotation); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        /// <summary>
        /// Only components are searched here, so asking for GameObject or for any other
        /// non-component type gives an empty array. Unity also finds active game objects this way.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type) { return Host.LiveComponents().Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool activeCache = true;
        public Transform transform { get; private set; }
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return activeCache && !destroyed; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.RefreshActive(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            Host.Register(component);
            if (activeInHierarchy) component.OnActiveChanged(true);
            return component;
        }

        IEnumerable<Component> Live(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)); }

        IEnumerable<GameObject> ActiveTree()
        {
            if (!activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var go in child.gameObject.ActiveTree()) yield return go;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return Live(type).FirstOrDefault(); }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return Live(type).ToArray(); }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type) { return ActiveTree().SelectMany(go => go.Live(type)).ToArray(); }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(typeof(T)) : null;
                if (found != null) return (T)(object)found;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        internal override string GetName() { return gameObject.name; }
        internal override void SetName(string value) { gameObject.name = value; }

        // Called when the object becomes active or inactive in the hierarchy.
        internal virtual void OnActiveChanged(bool active) { }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so setting it runs no code and sends no OnEnable or
        /// OnDisable. Unity sends those when a behaviour on an active object is enabled or
        /// disabled.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        internal override void OnActiveChanged(bool active)
        {
            if (active && !awoken)
            {
                awoken = true;
                Host.SendMessage(this, "Awake");
            }
            if (!active) Host.StopCoroutines(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal float resumeAt;
        internal int steppedFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The arguments are dropped here. Unity's attribute keeps them in its min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
