// A stand-in for Unity's engine: objects, their hierarchy and components, copying and destroying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Copies a GameObject with its children and components, field by field; a field that points
        /// into the original's hierarchy points into the copy's.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = (GameObject)(Object)original;
            var copies = new Dictionary<object, object>();
            GameObject copy = Copy(source, null, copies);
            foreach (var pair in copies)
                if (pair.Key is Component from)
                    for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
                        foreach (var field in type.GetFields(Engine.Declared))
                        {
                            object value = field.GetValue(from);
                            field.SetValue(pair.Value, value != null && copies.TryGetValue(value, out object mapped) ? mapped : value);
                        }
            copy.name += "(Clone)";
            copy.transform.position = source.transform.position;
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            ((GameObject)(Object)copy).transform.position = position;
            ((GameObject)(Object)copy).transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject from, Transform parent, Dictionary<object, object> copies)
        {
            var to = new GameObject(from.name) { tag = from.tag, layer = from.layer };
            to.SetActive(from.activeSelf);
            to.transform.parent = parent;
            copies[from] = to;
            copies[from.transform] = to.transform;
            foreach (Component component in from.components.Skip(1))
                copies[component] = to.AddComponent(component.GetType());
            foreach (GameObject child in from.children)
                Copy(child, to.transform, copies);
            return to;
        }

        /// <summary>Removes the object and its children at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            var gameObject = (GameObject)obj;
            gameObject.destroyed = true;
            gameObject.children.ForEach(child => Destroy(child));
        }

        /// <summary>The components of that type on active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parentObject;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (parentObject == null || parentObject.activeInHierarchy);

        [Obsolete("Use SetActive and activeSelf.")]
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value) => activeSelf = value;

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? children.Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);

        public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? parentObject?.GetComponentInParent<T>();

        public bool CompareTag(string tag) => this.tag == tag;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool started;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    /// <summary>A child's position is its parent's position plus its localPosition.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => gameObject.parentObject?.transform;
            set
            {
                Vector3 world = position;
                gameObject.parentObject?.children.Remove(gameObject);
                gameObject.parentObject = value?.gameObject;
                value?.gameObject.children.Add(gameObject);
                position = world;
            }
        }

        public Transform root => parent == null ? this : parent.root;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs to the first yield; the engine resumes it once per frame after Update.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
