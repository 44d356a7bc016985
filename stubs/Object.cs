// Stand-in for the Unity engine (UnityEngine): objects, components and the scene tree, written
// from what the game's scripts call. No rendering; the frame itself is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.Destroy(obj, t);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Casts to GameObject, so passing a component throws InvalidCastException. Unity
            // instead clones the component's whole object and returns the copied component.
            return Engine.Clone((GameObject)original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Objects)
            {
                // Searches only components, so asking for GameObject gives null. Unity can return
                // an active GameObject here.
                T found = go.GetComponent<T>();
                if (found != null && go.activeInHierarchy)
                    return found;
            }
            return null;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;
        private readonly Transform ownTransform;

        /// <summary>Host side: a new object of the scene being laid out; RectTransform among the types makes it a UI object.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            // Only RectTransform among the types is acted on; no other type is added. Unity's
            // constructor adds a component of each type given.
            ownTransform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            ownTransform.gameObject = this;
            components.Add(ownTransform);
            Engine.Objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";

        public Transform transform
        {
            get { return ownTransform; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        /// <summary>Host side: adds a component while the scene is laid out; Awake waits for the scene to be loaded.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return default(T);
        }

        /// <summary>Host side: every component of the type on this object.</summary>
        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T match)
                    found.Add(match);
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default(T);
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (value)
                Engine.Wake(this);
            else
                Engine.Sleep(this);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public string tag
        {
            get { return owner.tag; }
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

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        internal virtual void ResetCopy(GameObject newOwner)
        {
            owner = newOwner;
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour behaviour)
                    Engine.EnabledChanged(behaviour);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableSent;
        internal List<Invocation> invokes = new List<Invocation>();
        internal List<Routine> routines = new List<Routine>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new Invocation { method = methodName, due = Engine.time + time, repeat = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invocation { method = methodName, due = Engine.time + time, repeat = repeatRate });
        }

        public void CancelInvoke()
        {
            invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(i => i.method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return invokes.Exists(i => i.method == methodName);
        }

        /// <summary>
        /// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine that can be
        /// passed to StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Routine started = new Routine { body = routine };
            routines.Add(started);
            Engine.Resume(this, started);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override void ResetCopy(GameObject newOwner)
        {
            base.ResetCopy(newOwner);
            awoken = started = enableSent = false;
            invokes = new List<Invocation>();
            routines = new List<Routine>();
        }
    }

    internal class Invocation
    {
        public string method;
        public double due;
        public float repeat;
    }

    internal class Routine
    {
        public IEnumerator body;
        public double resumeAt;
        public int resumeFrame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
