// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): objects, components, activation, copying and destruction as the scripts use
// them. No rendering; the frame loop lives in EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// A destroyed object equals null, as in the engine.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a.destroyed;
            bool bIsNull = b is null || b.destroyed;
            if (aIsNull || bIsNull)
            {
                return aIsNull && bIsNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : (other == null && destroyed);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// Copies the object with its children and components. Public fields are copied, and
        /// references into the copied hierarchy point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = source.CopyTree(copies);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, copies);
                }
            }
            copy.AwakeTree();
            return (T)copies[original];
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
        {
            // Only public fields are copied here, so private fields marked SerializeField keep
            // their defaults in the copy, which Unity would copy; a list or array ends up shared
            // with the original, while Unity copies serialized collections.
            foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = field.GetValue(from);
                Object reference = value as Object;
                if (reference is not null && copies.TryGetValue(reference, out Object mapped))
                {
                    value = mapped;
                }
                field.SetValue(to, value);
            }
        }

        /// <summary>
        /// Destroyed at the end of the frame, with its children.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is not null)
            {
                EngineHost.pendingDestroy.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.transform.root.gameObject.keptOnLoad = true;
        }

        /// <summary>
        /// Components of type T on active objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so asking for GameObject finds nothing in this stub,
            // while Unity returns the active game objects.
            return EngineHost.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        private bool active = true;
        internal bool keptOnLoad;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// A plain field that takes any string in this stub; Unity's tag property throws when the
        /// tag is not defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform), false);
            EngineHost.objects.Add(this);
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
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return active && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Activating wakes the components that become active for the first time.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                AwakeTree();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T), true);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// This object's components, then its active children's, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            CollectInChildren(found);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found)
        {
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.CollectInChildren(found);
                }
            }
        }

        internal Component AddComponent(Type type, bool awake)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                EngineHost.behaviours.Add(behaviour);
            }
            if (component is Collider collider)
            {
                EngineHost.colliders.Add(collider);
            }
            if (awake && activeInHierarchy)
            {
                EngineHost.Awake(component);
            }
            return component;
        }

        internal GameObject CopyTree(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name);
            copy.active = active;
            copy.tag = tag;
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Skip(1))
            {
                copies[component] = copy.AddComponent(component.GetType(), false);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CopyTree(copies).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        internal void AwakeTree()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component component in components.ToList())
            {
                EngineHost.Awake(component);
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.AwakeTree();
            }
        }

        internal void MarkDestroyed()
        {
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.MarkDestroyed();
            }
            foreach (Component component in components)
            {
                component.destroyed = true;
            }
            destroyed = true;
            transform.SetParent(null, false);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this field runs no code at the moment it changes, while Unity's enabled property
        /// calls OnEnable or OnDisable right away.
        /// </summary>
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine to its first yield, then resumes it once a frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (routine.MoveNext())
            {
                EngineHost.coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }
}
