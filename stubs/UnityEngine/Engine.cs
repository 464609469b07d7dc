// Stand-in for the Unity engine's player loop: not Unity. The host registers the scenes, boots and runs
// frames; nothing is simulated beyond what is written here.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A frame starts the scripts not yet started, runs the fixed steps that its scaled time holds
    /// (FixedUpdate, then the contacts), then Update; the destroys and a level load come at its end.
    /// </summary>
    public static class Engine
    {
        /// <summary>Scene builders by build index, registered by the host.</summary>
        public static List<Action> scenes = new List<Action>();
        public static int loadedLevel;
        /// <summary>Real seconds a frame lasts.</summary>
        public const float frameTime = 0.02f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static int levelToLoad = -1;
        /// <summary>Scripts added while a scene is built; they are woken once it is whole.</summary>
        static List<MonoBehaviour> toAwake;
        static float fixedTime;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Starts the program: the clock at zero, PlayerPrefs read from the given file, scene 0.</summary>
        public static void Boot(string playerPrefsPath)
        {
            Time.time = 0;
            Time.timeScale = 1;
            fixedTime = 0;
            Input.Clear();
            AudioListener.volume = 1;
            Social.Active = null;
            PlayerPrefs.Open(playerPrefsPath);
            Load(0);
        }

        /// <summary>Destroys the scene and builds the one at the given index.</summary>
        public static void Load(int level)
        {
            toDestroy.AddRange(objects);
            Flush();
            touching.Clear();
            loadedLevel = level;
            levelToLoad = -1;
            toAwake = new List<MonoBehaviour>();
            scenes[level]();
            List<MonoBehaviour> built = toAwake;
            toAwake = null;
            foreach (MonoBehaviour b in built)
                if (objects.Contains(b.gameObject))
                    Send(b, "Awake", null);
        }

        /// <summary>Takes an object out of the running scene, as a prefab that only its copies use.</summary>
        public static void KeepOutOfScene(GameObject prefab)
        {
            objects.Remove(prefab);
        }

        public static void Frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Running<MonoBehaviour>())
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                foreach (MonoBehaviour b in Running<MonoBehaviour>())
                    if (b.started)
                        Send(b, "FixedUpdate", null);
                Contacts();
            }
            foreach (MonoBehaviour b in Running<MonoBehaviour>())
                if (b.started)
                    Send(b, "Update", null);
            Input.Clear();
            Flush();
            if (levelToLoad >= 0)
                Load(levelToLoad);
        }

        /// <summary>Runs the frames that the given seconds hold.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--)
                Frame();
        }

        /// <summary>Sends a message to every running script, as OnApplicationPause is sent.</summary>
        public static void Broadcast(string methodName, object value)
        {
            foreach (MonoBehaviour b in Running<MonoBehaviour>())
                Send(b, methodName, value);
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (toAwake != null)
                toAwake.Add(b);
            else
                Send(b, "Awake", null);
        }

        /// <summary>Calls a script's method of that name, private or public, as Unity's messages do.</summary>
        internal static void Send(MonoBehaviour b, string methodName, object value)
        {
            MethodInfo m;
            var key = (b.GetType(), methodName);
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // Unity logs a script's exception and goes on with the frame.
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>The components of that type on the active objects, less the disabled ones.</summary>
        internal static List<T> Running<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject o in objects)
                if (o.activeInHierarchy)
                    foreach (Component c in o.components)
                        if (c is T found && !(c is Behaviour b && !b.enabled))
                            list.Add(found);
            return list;
        }

        static void Flush()
        {
            for (int i = 0; i < toDestroy.Count; i++)
            {
                Object o = toDestroy[i];
                if (o.destroyed)
                    continue;
                o.destroyed = true;
                GameObject g = o as GameObject;
                List<Component> parts = g is null ? new List<Component> { (Component)o } : g.components;
                foreach (Component c in parts)
                    if (c is MonoBehaviour b)
                        Send(b, "OnDestroy", null);
                if (g is null)
                {
                    ((Component)o).gameObject.components.Remove((Component)o);
                    continue;
                }
                foreach (Transform child in g.transform.children)
                    toDestroy.Add(child.gameObject);
                objects.Remove(g);
            }
            toDestroy.Clear();
        }

        /// <summary>
        /// Colliders on one layer and on different bodies, at least one of them a Rigidbody2D, meet when
        /// their boxes overlap or touch. A trigger among them gets both objects OnTriggerEnter2D, then
        /// OnTriggerStay2D; else, with a body that is not kinematic, both get OnCollisionEnter2D once.
        /// </summary>
        static void Contacts()
        {
            List<BoxCollider2D> colliders = Running<BoxCollider2D>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (a.gameObject.layer != b.gameObject.layer || ra == rb || !Meet(a, b))
                    {
                        touching.Remove((a, b));
                        continue;
                    }
                    bool first = touching.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        string message = first ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        a.gameObject.SendMessage(message, b);
                        b.gameObject.SendMessage(message, a);
                    }
                    else if (first && ((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic)))
                    {
                        a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
                        b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
                    }
                }
        }

        static bool Meet(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            return Math.Abs(pa.x - pb.x) <= (a.size.x + b.size.x) / 2 + 1e-4f
                && Math.Abs(pa.y - pb.y) <= (a.size.y + b.size.y) / 2 + 1e-4f;
        }
    }
}
