// Stand-in for the Unity engine's object model, which can't run here: objects, components and the
// hierarchy that the scripts use. A host builds the scene and calls Awake, Start and Update itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Clones the object with its components and children. Fields of the clone's components that
        // point into the original's hierarchy are pointed at the clone's own parts.
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = Clone(original, map);
            clone.transform.parent = null;
            clone.name = original.name + "(Clone)";
            foreach (Object copy in map.Values.Where(o => o is Component))
                for (Type type = copy.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(copy);
                        if (value is Object o && map.TryGetValue(o, out Object own))
                            field.SetValue(copy, own);
                        else if (value is Object[] array)
                        {
                            var copied = (Object[])array.Clone();
                            for (int i = 0; i < copied.Length; i++)
                                if (copied[i] is Object e && map.TryGetValue(e, out Object ownElement))
                                    copied[i] = ownElement;
                            field.SetValue(copy, copied);
                        }
                    }
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Instantiate(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var clone = (GameObject)original.MemberwiseClone();
            clone.components = new List<Component>();
            map[original] = clone;
            GameObject.live.Add(clone);
            foreach (Component component in original.components)
            {
                var copy = (Component)component.MemberwiseClone();
                map[component] = copy;
                clone.components.Add(copy);
            }
            clone.transform.children = new List<Transform>();
            foreach (Transform child in original.transform.children)
            {
                Transform copy = Clone(child.gameObject, map).transform;
                copy.parent = clone.transform;
                clone.transform.children.Add(copy);
            }
            return clone;
        }

        // Destroys at once; the delay is not waited for.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    Destroy(child.gameObject);
                go.transform.SetParent(null);
                go.components.ForEach(c => ((Object)c).destroyed = true);
                GameObject.live.Remove(go);
            }
            obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
            GameObject.live.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            live.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on enabled behaviours when
        /// activity changes, but this stub does not.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Unlike Unity, which runs Awake at once when a component is added to an active object,
        /// this stub only creates and lists the component.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Compares the whole name; unlike Unity, a "/" is not read as a hierarchy path.
        /// </summary>
        public static GameObject Find(string name) => live.Find(g => g.activeInHierarchy && g.name == name);

        // Calls the named method, private ones too, on each component that has it.
        public void SendMessage(string methodName, object value = null)
        {
            // Unlike Unity, a missing receiver logs no error here, and inactive objects still
            // receive the message.
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (value == null ? 0 : 1));
                method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T[] GetComponentsInChildren<T>() => (gameObject.activeInHierarchy ? gameObject.components.OfType<T>() : new T[0])
            .Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Unlike Unity, changing it calls neither OnEnable nor OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // The stand-in keeps no timer: the method is called at once.
        public void Invoke(string methodName, float time) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field: unlike Unity, moving a parent does not move its children.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; internal set; }
        internal List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }
        public Vector3 forward => rotation * Vector3.forward;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }
}
