// Stand-in for Unity's objects and transforms: not Unity, only the members the game's scripts and its host call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>As in Unity, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (ReferenceEquals(a, null) || a.destroyed) && (ReferenceEquals(b, null) || b.destroyed);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>The object goes at the end of the frame, with OnDestroy.</summary>
        public static void Destroy(Object obj)
        {
            Engine.toDestroy.Add(obj);
        }

        /// <summary>
        /// Copies a game object with its components and their field values; fields that pointed at the
        /// original's own parts point at the copy's. The copy is woken at once.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied; a component passed in throws InvalidCastException,
            // where Unity copies its object and returns the copied component. Child objects are
            // not copied either, while Unity copies the whole hierarchy.
            GameObject from = (GameObject)original;
            // The copy starts active even when the original is inactive; Unity keeps the
            // original's active state.
            GameObject copy = new GameObject(from.name + "(Clone)") { tag = from.tag, layer = from.layer };
            var map = new Dictionary<Object, Object> { { from, copy }, { from.transform, copy.transform } };
            foreach (Component c in from.components)
                if (c != from.transform)
                {
                    // MemberwiseClone copies every field, private and non-serialized ones as well,
                    // where Unity copies only serialized fields.
                    Component part = (Component)c.MemberwiseClone();
                    part.gameObject = copy;
                    copy.components.Add(part);
                    map[c] = part;
                }
            foreach (Component part in copy.components)
                foreach (FieldInfo f in part.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.GetValue(part) is Object value && map.ContainsKey(value))
                        f.SetValue(part, map[value]);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component part in copy.components.ToArray())
                if (part is MonoBehaviour b)
                    Engine.Awake(b);
            return copy;
        }

        /// <summary>The enabled components of that type on the running scene's active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.Running<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

        public void SetActive(bool value)
        {
            // Only the flag changes here: no OnEnable or OnDisable is called, unlike Unity.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b)
                Engine.Awake(b);
            return c;
        }

        /// <summary>Throws for a destroyed object, as Unity does.</summary>
        public T GetComponent<T>() where T : Component
        {
            if (destroyed)
                throw new NullReferenceException(name + " has been destroyed");
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return null;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b)
                    Engine.Send(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so changing it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Position and turn in the plane: kept relative to the parent, so children follow their parent's
    /// moves and turns.
    /// </summary>
    public class Transform : Component
    {
        Vector3 local;
        float angle;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 localEulerAngles { get { return new Vector3(0, 0, (angle % 360 + 360) % 360); } }

        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.position + Turn(parentTransform.worldAngle, local); }
            set { local = parentTransform == null ? value : Turn(-parentTransform.worldAngle, value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { angle = worldAngle }; }
            set { angle = value.angle - (parentTransform == null ? 0 : parentTransform.worldAngle); }
        }

        /// <summary>Setting it keeps the world position and turn.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        float worldAngle { get { return parentTransform == null ? angle : parentTransform.worldAngle + angle; } }

        /// <summary>Moves along its own axes.</summary>
        public void Translate(float x, float y, float z)
        {
            position = position + Turn(worldAngle, new Vector3(x, y, z));
        }

        public void RotateAround(Vector3 point, Vector3 axis, float degrees)
        {
            // Only axis.z counts, and it scales the turn, so an axis of (0,0,2) turns twice as
            // far; Unity normalizes the axis.
            degrees *= axis.z;
            position = point + Turn(degrees, position - point);
            angle += degrees;
        }

        static Vector3 Turn(float degrees, Vector3 v)
        {
            double r = degrees * Math.PI / 180;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }
}
