// Stands in for the Unity engine (not the real one): GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool dying;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = new RectTransform();
            Attach(transform);
        }

        // Every object's transform is a RectTransform.
        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            active = value;
            if (value)
            {
                Engine.Wake(this);
            }
            else
            {
                Engine.StopInactiveCoroutines();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Honours [RequireComponent]; fills null serialized fields; Awake at once if active.
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return transform;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.type) == null)
                {
                    AddComponent(r.type);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Serialization.Fill(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
            {
                // The whole name is compared here, so a name with slashes never matches a child
                // object; Unity reads such a name as a path down the hierarchy.
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Any tag string is accepted here, and a tag that no object has gives an empty array, or
        /// null from FindGameObjectWithTag; Unity throws for a tag that is not defined in its tag
        /// list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so turning it on or off runs no OnEnable or OnDisable; in
        /// Unity it is a property whose change calls them.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Invoke and InvokeRepeating run on the scaled clock, even on a disabled component or inactive object.
        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvokes(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class Coroutine
    {
        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
