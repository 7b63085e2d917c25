// Stands in for the Unity engine's objects, components and transforms: only the members that the
// game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            // The copy keeps the source's name, where Unity adds "(Clone)", and its scripts' Awake
            // waits for the next Step, where Unity calls it during Instantiate.
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.components.Clear();
            foreach (Component component in source.components)
            {
                copy.Add(component.Copy());
            }
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform transform = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        public bool active = true;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.scene.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public void SetActive(bool value)
        {
            // Only the flag changes; Unity also calls OnEnable or OnDisable.
            active = value;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // The script's Awake runs at the next Step, not here as in Unity.
            T component = new T();
            Add(component);
            return component;
        }

        internal void Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                Engine.fresh.Add((MonoBehaviour)component);
            }
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>
        /// Calls the method on each script of the object that has it, with the argument where it
        /// takes one; a returned IEnumerator runs as a coroutine.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // An object with no receiver of the method is passed over silently, where Unity by
            // default logs an error.
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    Engine.Call((MonoBehaviour)component, methodName, value);
                }
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.scene.Find(g => g.active && g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined finds null here, where Unity throws.
            return Engine.scene.Find(g => g.active && g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    /// <summary>
    /// Position and rotation pass through the parent; scale stays the object's own.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform = value;
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public void Rotate(Vector3 eulerAngles)
        {
            localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }
}
