// Stand-in for the Unity engine's object model: Object (with Unity's null for objects of an ended
// scene), GameObject, Component, Behaviour, MonoBehaviour (coroutines, SendMessage), Transform and
// RectTransform. Only the members that the game's scripts and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;

        public string name { get; set; }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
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

        public static Object FindObjectOfType(Type type)
        {
            return EngineHost.SceneComponents().FirstOrDefault(type.IsInstanceOfType);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineHost.SceneComponents().OfType<T>().ToArray();
        }

        /// <summary>Clones a GameObject with its components' fields and its children under parent.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            // Only a GameObject original works here, since a component original fails the cast,
            // and rotation is ignored; Unity also clones from a component, returning the clone's
            // matching component, and applies the rotation.
            var clone = GameObject.Clone((GameObject)(Object)original, parent, new Dictionary<Object, Object>(), true);
            clone.transform.position = position;
            return (T)(Object)clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();

        public string tag { get; set; } = "Untagged";

        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            EngineHost.Register(this);
            foreach (var type in components.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws for a tag
            // missing from its tag list.
            return EngineHost.SceneObjects().FirstOrDefault(go => go.tag == tag);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = Attach((Component)Activator.CreateInstance(type, true));
            EngineHost.SendMessageTo(component, "Awake");
            return component;
        }

        private Component Attach(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return _components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return _components.OfType<T>()
                .Concat(transform._children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Calls the named method, whatever its access, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in _components.ToList())
            {
                EngineHost.SendMessageTo(component, methodName, value);
            }
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform._children.SelectMany(c => c.gameObject.Tree()));
        }

        internal static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map, bool root)
        {
            var clone = new GameObject(root ? original.name + "(Clone)" : original.name,
                original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            clone.tag = original.tag;
            clone.transform.SetParent(parent);
            map[original] = clone;
            map[original.transform] = clone.transform;
            foreach (var component in original._components.Where(c => !(c is Transform)))
            {
                map[component] = clone.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            }
            foreach (var child in original.transform._children)
            {
                Clone(child.gameObject, clone.transform, map, false);
            }
            if (root)
            {
                foreach (var pair in map.Where(p => p.Key is Component).ToList())
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
                foreach (var component in clone.Tree().SelectMany(go => go._components).ToList())
                {
                    EngineHost.SendMessageTo(component, "Awake");
                }
            }
            return clone;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field not marked NonSerialized is copied, private ones
                    // included, while Unity copies only public fields and those marked
                    // SerializeField.
                    if (field.IsNotSerialized) continue;
                    var value = field.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
                    if (value is Events.UnityEventBase e) value = e.CloneFor(map);
                    field.SetValue(to, value);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            EngineHost.Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform _parent;
        [NonSerialized] internal readonly List<Transform> _children = new List<Transform>();

        /// <summary>
        /// A plain stored value here: moving a parent leaves its children's positions as they are,
        /// unlike Unity, where children move with it.
        /// </summary>
        public Vector3 position { get; set; }

        public Transform parent
        {
            get { return _parent; }
        }

        public void SetParent(Transform newParent)
        {
            if (_parent != null) _parent._children.Remove(this);
            _parent = newParent;
            if (newParent != null) newParent._children.Add(this);
        }

        /// <summary>A child by name.</summary>
        public Transform Find(string childName)
        {
            // Only a direct child's exact name matches; Unity's Find also takes a slash-separated
            // path to deeper descendants.
            return _children.FirstOrDefault(c => c.gameObject.name == childName);
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }

        public Vector2 sizeDelta { get; set; }

        public Rect rect
        {
            // Centred on a middle pivot with sizeDelta as the size; in Unity the rect also depends
            // on the anchors and pivot.
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }
    }
}
