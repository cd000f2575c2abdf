// Stand-in for the Unity engine, not Unity: the object model (Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform) with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Marks a stand-in field that Instantiate leaves at the copy's own value.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class NoCopyAttribute : Attribute { }

    public class Object
    {
        [NoCopy] internal bool destroyed;
        [NoCopy] string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // As in Unity, a destroyed object compares equal to null and is false in a condition.
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here, because a component fails this cast, whereas
            // Unity clones the component's whole object and returns the copy's component.
            var source = (GameObject)(Object)original;
            return (T)(Object)EngineHost.Clone(source, null, source.transform.position, source.transform.rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
            => (T)(Object)EngineHost.Clone((GameObject)(Object)original, parent, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)(Object)EngineHost.Clone((GameObject)(Object)original, null, position, rotation);

        /// <summary>Takes effect at the end of the frame, or t seconds later.</summary>
        public static void Destroy(Object obj, float t = 0f) => EngineHost.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            // The whole hierarchy from the root is kept, whereas Unity accepts only a root object,
            // or a component on one, and otherwise warns.
            go.transform.root.gameObject.kept = true;
        }

        public static Object[] FindObjectsOfType(Type type)
            => EngineHost.ActiveObjects().SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray<Object>();
    }

    public sealed class GameObject : Object
    {
        [NoCopy] internal readonly List<Component> components = new List<Component>();
        [NoCopy] internal bool kept, asset;
        internal bool active = true;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A RectTransform among the types replaces the Transform, as in Unity.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
            EngineHost.objects.Add(this);
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) EngineHost.behaviours.Add(behaviour);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>This object first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            // The object's own component is returned even when the object is inactive, whereas
            // Unity without includeInactive searches only active objects.
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children.Where(c => c.gameObject.activeInHierarchy))
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Awake runs for the behaviours that become active for the first time.</summary>
        public void SetActive(bool value)
        {
            bool activating = value && !active;
            active = value;
            if (activating && !asset && activeInHierarchy) EngineHost.AwakeAll();
        }

        /// <summary>
        /// A name containing a slash is compared whole, whereas Unity reads it as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => EngineHost.ActiveObjects().FirstOrDefault(go => go.name == name);
        /// <summary>
        /// An unmatched tag gives null, whereas Unity throws for a tag that is not defined in the
        /// project.
        /// </summary>
        public static GameObject FindWithTag(string tag) => EngineHost.ActiveObjects().FirstOrDefault(go => go.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.ActiveObjects().Where(go => go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        [field: NoCopy] public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NoCopy] internal bool awoken, started;

        /// <summary>Runs the named method at once up to its first yield; the engine resumes it.</summary>
        public void StartCoroutine(string methodName) => EngineHost.StartCoroutine(this, methodName);

        public void StopCoroutine(string methodName) => EngineHost.routines.RemoveAll(r => r.owner == (object)this && r.name == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>Plain 2D hierarchy: a child's position is its parent's plus its local offset.</summary>
    public class Transform : Component
    {
        [NoCopy] internal Transform parentTransform;
        [NoCopy] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            // The parent's rotation and scale are ignored, unlike Unity.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var keep = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = keep;
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        public Vector3 up => rotation * new Vector3(0f, 1f, 0f);
        public Vector3 right => rotation * new Vector3(1f, 0f, 0f);
    }

    public class RectTransform : Transform { }
}
