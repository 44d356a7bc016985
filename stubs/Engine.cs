// Stand-in for the Unity engine (UnityEngine): the frame, at a fixed 1/30 s. The host registers a
// builder for each scene, loads the first one and steps frames; the scripts' messages (Awake,
// OnEnable, Start, Update, LateUpdate, OnTriggerEnter2D, OnTriggerStay2D), invokes and coroutines
// run here as the engine would run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static double time;
        internal static int frame;
        internal static string sceneName = string.Empty;
        internal static string pendingScene;
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Host side: the objects of the scene, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> SceneObjects
        {
            get { return Objects; }
        }

        /// <summary>Host side: lays out the scene of this name when it is loaded.</summary>
        public static void Register(string scene, Action builder)
        {
            builders[scene] = builder;
        }

        /// <summary>Host side: loads a scene now: every object not kept is destroyed and the scene's builder runs.</summary>
        public static void Load(string scene)
        {
            pendingScene = null;
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                    DestroyNow(go);
            }
            destroys.RemoveAll(d => d.Key.destroyed);
            sceneName = scene;
            int first = Objects.Count;
            builders[scene]();
            foreach (GameObject go in Objects.GetRange(first, Objects.Count - first))
            {
                if (go.transform.parent == null)
                    Wake(go);
            }
        }

        /// <summary>Host side: takes this object and its children out of the scene, to be cloned by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            Objects.Remove(go);
            foreach (Transform child in go.transform.children)
                Prefab(child.gameObject);
            return go;
        }

        /// <summary>Host side: runs frames for this many seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                Step();
        }

        /// <summary>Host side: runs one frame.</summary>
        public static void Step()
        {
            frame++;
            if (pendingScene != null)
                Load(pendingScene);
            time += Time.deltaTime;
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour b in behaviours)
            {
                if (Live(b) && b.enabled && b.awoken && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // Physics runs once a frame with the frame's time. Unity steps physics on its own
            // fixed timestep, which can run zero or several times in a frame.
            StepPhysics();
            foreach (MonoBehaviour b in behaviours)
            {
                if (Live(b) && b.enabled && b.started)
                    Send(b, "Update");
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (Live(b))
                    RunTimers(b);
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (Live(b) && b.enabled && b.started)
                    Send(b, "LateUpdate");
            }
            foreach (KeyValuePair<Object, double> due in destroys.FindAll(d => d.Value <= time))
            {
                destroys.Remove(due);
                if (due.Key is GameObject go)
                    DestroyNow(go);
                else if (due.Key is Component component)
                    component.gameObject.components.Remove(component);
                due.Key.destroyed = true;
            }
        }

        internal static void Destroy(Object obj, float seconds)
        {
            if (obj != null)
                destroys.Add(new KeyValuePair<Object, double>(obj, time + seconds));
        }

        private static void DestroyNow(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                DestroyNow(child.gameObject);
            go.destroyed = true;
            go.transform.SetParent(null);
            Objects.Remove(go);
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(original, null, map);
            root.name = original.name + "(Clone)";
            foreach (Object copy in map.Values)
            {
                if (copy is Component component)
                    Repoint(component, map);
            }
            root.transform.position = position;
            root.transform.rotation = rotation;
            Wake(root);
            return root;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(original.name);
            go.tag = original.tag;
            go.active = original.active;
            go.transform.CopyLocal(original.transform);
            go.transform.SetParent(parent);
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                    continue;
                Component copy = (Component)component.Copy();
                copy.ResetCopy(go);
                go.components.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in original.transform.children)
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>References of the scripts' own fields into the cloned tree point at the clones.</summary>
        private static void Repoint(Component component, Dictionary<Object, Object> map)
        {
            for (Type type = component.GetType(); type != null && type.Assembly != typeof(Engine).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    Object mapped;
                    if (value is Object reference && map.TryGetValue(reference, out mapped))
                    {
                        field.SetValue(component, mapped);
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object item && map.TryGetValue(item, out mapped))
                                copy.SetValue(mapped, i);
                        }
                        field.SetValue(component, copy);
                    }
                }
            }
        }

        /// <summary>Awake and OnEnable for an object that is now active, and its children.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component component in go.components.ToArray())
            {
                if (!(component is MonoBehaviour b) || go.destroyed)
                    continue;
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (b.enabled && !b.enableSent)
                {
                    b.enableSent = true;
                    Send(b, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                Wake(child.gameObject);
        }

        internal static void Sleep(GameObject go)
        {
            // Only OnEnable is marked as due again. No OnDisable is sent, and the object's
            // coroutines are kept and go on when it is active again. Unity sends OnDisable to
            // enabled scripts and stops the object's coroutines.
            foreach (Component component in go.components)
            {
                if (component is MonoBehaviour b)
                    b.enableSent = false;
            }
            foreach (Transform child in go.transform.children)
                Sleep(child.gameObject);
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (!b.enabled)
            {
                b.enableSent = false;
            }
            else if (b.awoken && !b.enableSent && b.gameObject.activeInHierarchy)
            {
                b.enableSent = true;
                Send(b, "OnEnable");
            }
        }

        private static bool Live(MonoBehaviour b)
        {
            return !b.gameObject.destroyed && b.gameObject.components.Contains(b) && b.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in Objects)
            {
                foreach (Component component in go.components)
                {
                    if (component is MonoBehaviour b)
                        found.Add(b);
                }
            }
            return found;
        }

        /// <summary>Due invokes, then coroutines that are due, on scaled time.</summary>
        private static void RunTimers(MonoBehaviour b)
        {
            foreach (Invocation invocation in b.invokes.FindAll(i => i.due <= time + 1e-6))
            {
                if (!b.invokes.Contains(invocation))
                    continue;
                if (invocation.repeat > 0)
                    invocation.due += invocation.repeat;
                else
                    b.invokes.Remove(invocation);
                Send(b, invocation.method);
                if (!Live(b))
                    return;
            }
            foreach (Routine routine in b.routines.ToArray())
            {
                if (routine.resumeFrame <= frame && routine.resumeAt <= time + 1e-6)
                    Resume(b, routine);
                if (!Live(b))
                    return;
            }
        }

        internal static void Resume(MonoBehaviour b, Routine routine)
        {
            bool more;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                b.routines.Remove(routine);
                return;
            }
            // Any yielded value other than WaitForSeconds, including a nested IEnumerator, just
            // waits one frame here. Unity runs a yielded IEnumerator as a coroutine and waits for
            // it to finish.
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeFrame = frame + 1;
            routine.resumeAt = time + (wait == null ? 0 : wait.seconds);
        }

        /// <summary>Bodies fall and move; overlapping boxes of which one belongs to a body get trigger messages.</summary>
        private static void StepPhysics()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null && !body.isKinematic)
                {
                    body.velocity = body.velocity + new Vector2(0, -9.81f * body.gravityScale * Time.deltaTime);
                    go.transform.position = go.transform.position + (Vector3)(body.velocity * Time.deltaTime);
                }
                // Only the first Collider2D of each object takes part; Unity tests every collider
                // on the object.
                Collider2D box = go.GetComponent<Collider2D>();
                if (box != null && box.enabled)
                    colliders.Add(box);
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D, bool)> messages = new List<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rigidbody2D a = colliders[i].GetComponentInParent<Rigidbody2D>(), b = colliders[j].GetComponentInParent<Rigidbody2D>();
                    if (a == b || !colliders[i].Overlaps(colliders[j]))
                        continue;
                    now.Add((colliders[i], colliders[j]));
                    messages.Add((colliders[i], colliders[j], contacts.Contains((colliders[i], colliders[j]))));
                }
            }
            contacts = now;
            foreach ((Collider2D first, Collider2D second, bool staying) in messages)
            {
                // Every overlap gives trigger messages, whether or not a collider is marked as a
                // trigger, and nothing is pushed apart. OnTriggerExit2D is never sent. Unity
                // resolves contact and sends collision messages for colliders that are not
                // triggers.
                string message = staying ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                SendAll(first.gameObject, message, second);
                SendAll(second.gameObject, message, first);
            }
        }

        private static void SendAll(GameObject go, string message, object argument)
        {
            if (go.destroyed || !go.activeInHierarchy)
                return;
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour b)
                    Send(b, message, argument);
            }
        }

        /// <summary>Calls a message by name on the behaviour's class or its bases, whatever its visibility.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] arguments)
        {
            MethodInfo method = FindMethod(b.GetType(), message, arguments.Length);
            if (method == null)
                return;
            try
            {
                method.Invoke(b, arguments);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        private static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name, parameters), out found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == name && method.GetParameters().Length == parameters)
                    {
                        found = method;
                        break;
                    }
                }
            }
            methods[(type, name, parameters)] = found;
            return found;
        }

        /// <summary>As the engine does, an exception in a script is logged and the frame goes on.</summary>
        private static void Report(Exception e)
        {
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }
    }
}
