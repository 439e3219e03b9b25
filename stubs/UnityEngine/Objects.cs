// Stand-in for the Unity engine (not Unity): Object, GameObject, Component, Transform and
// MonoBehaviour, with only the members the game calls. A GameObject holds its components in a
// list; behaviours are handed to GameLoop, which plays the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones the GameObject with every component, field for field (references to the
        /// original's own components point at the clone's), then runs Awake on the clone's
        /// behaviours.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.activeSelf = original.activeSelf;
            List<Component> copies = new List<Component> { clone.transform };
            for (int i = 1; i < original.components.Count; i++)
            {
                Component copy = (Component)Activator.CreateInstance(original.components[i].GetType(), true);
                copy.gameObject = clone;
                clone.components.Add(copy);
                copies.Add(copy);
            }
            for (int i = 0; i < copies.Count; i++)
            {
                for (Type type = copies[i].GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(original.components[i]);
                        int own = original.components.IndexOf(value as Component);
                        field.SetValue(copies[i], value == original ? clone : own >= 0 ? copies[own] : value);
                    }
                }
            }
            foreach (Component copy in copies)
            {
                if (copy is MonoBehaviour behaviour)
                {
                    GameLoop.Add(behaviour);
                }
            }
            return clone;
        }

        /// <summary>
        /// Destroys the GameObject now: its behaviours, coroutines and tweens stop.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            GameLoop.Remove(obj);
        }

        public static void Destroy(GameObject obj, float t)
        {
            GameLoop.Start(null, DestroyLater(obj, t));
        }

        private static IEnumerator DestroyLater(GameObject obj, float t)
        {
            yield return new WaitForSeconds(t);
            Destroy(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            components.Add(new Transform { gameObject = this });
        }

        public bool activeSelf { get; internal set; }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Adds the component; a behaviour's Awake runs at once and its Start before its first
        /// Update.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                GameLoop.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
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
    }

    /// <summary>
    /// No hierarchy is kept: position and localPosition are one value, rotation and
    /// localRotation too.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }

        public Quaternion localRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public void SetParent(Transform parent)
        {
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine at once up to its first yield, as Unity does; GameLoop resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            GameLoop.Start(gameObject, routine);
        }
    }
}
