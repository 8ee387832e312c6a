// Stand-in for the Unity engine's scene objects (UnityEngine): Object, GameObject, the components
// that the game's scripts use, and the assets they load. No rendering, physics or sound is done:
// a renderer is a flag, a sound is a log line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal bool destroyed;

        // A destroyed object tests false and equals null, as in the engine.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return base.Equals(o); }

        public override int GetHashCode() { return base.GetHashCode(); }

        // Copies the original's GameObject and returns the copy of the original itself.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Component comp = original as Component;
            GameObject source = comp != null ? comp.gameObject : (GameObject)original;
            GameObject copy = Copy(source, source.name + "(Clone)");
            Transform t = copy.transform;
            Quaternion turn = rotation * Quaternion.Inverse(t.rotation);
            Place(t, t.position, position, turn);
            Engine.Awake(copy);
            if (comp == null) return copy;
            return copy.components[source.components.IndexOf(comp)];
        }

        static GameObject Copy(GameObject source, string name)
        {
            GameObject copy = new GameObject(name);
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component clone = (Component)c.MemberwiseClone();
                clone.go = copy;
                clone.started = false;
                copy.components.Add(clone);
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, child.name).transform.parent = copy.transform;
            return copy;
        }

        static void Place(Transform t, Vector3 from, Vector3 to, Quaternion turn)
        {
            t.position = to + turn * (t.position - from);
            t.rotation = turn * t.rotation;
            foreach (Transform child in t.children) Place(child, from, to, turn);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        // Gone at the end of the frame t seconds on.
        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.destroyAt.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        // Keeps the object (or a component's object) across Application.LoadLevel.
        public static void DontDestroyOnLoad(Object target)
        {
            Component comp = target as Component;
            GameObject go = comp != null ? comp.gameObject : target as GameObject;
            // Marks the object even when it has a parent; Unity keeps only root objects this way
            // and warns for others.
            if (go) go.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        Transform t;

        public GameObject(string name)
        {
            this.name = name;
            t = new Transform();
            t.go = this;
            components.Add(t);
            Engine.objects.Add(this);
        }

        public GameObject() : this("New Game Object") { }

        public Transform transform { get { return t; } }

        public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        // Runs the component's constructor, then Awake and OnEnable.
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.Awake(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            // Compares the whole name, so a slash does not make a path as it does in Unity.
            // Nothing is skipped as inactive, while Unity's Find returns only active objects.
            foreach (GameObject o in Engine.objects)
                if (o && o.name == name) return o;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public Camera camera { get { return go.camera; } }
        public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
        public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }

        public override string name { get { return go.name; } set { go.name = value; } }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentT;

        // World space; a parent does not move its children.
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform parent
        {
            get { return parentT; }
            set
            {
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform FindChild(string name)
        {
            // Looks only at direct children; Unity treats a slash in the name as a path down the
            // hierarchy.
            foreach (Transform c in children)
                if (c && c.name == name) return c;
            return null;
        }

        // Turns forward towards the target, with no roll.
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float len = d.magnitude;
            if (len == 0) return;
            double pitch = -Math.Asin(d.y / len) * 180.0 / Math.PI;
            double yaw = Math.Atan2(d.x, d.z) * 180.0 / Math.PI;
            rotation = Quaternion.Euler((float)pitch, (float)yaw, 0);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        // Turning a behaviour on or off sends it OnEnable or OnDisable.
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (go) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The camera on the object named "Main Camera".
        public static Camera main
        {
            get
            {
                // Goes by object name, unlike Unity, which returns the first enabled camera tagged
                // MainCamera.
                GameObject go = GameObject.Find("Main Camera");
                return go ? go.camera : null;
            }
        }

        // Perspective projection into screen pixels, origin bottom-left; z is the depth.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = (float)(Screen.height / 2.0 / Math.Tan(fieldOfView * Math.PI / 360.0));
            return new Vector3(Screen.width / 2f + v.x * f / v.z, Screen.height / 2f + v.y * f / v.z, v.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// Throws when clip is null, where Unity simply plays nothing.
        /// </summary>
        public void Play() { Debug.Log("AudioSource plays " + clip.name); }
    }

    public class AudioClip : Object { }

    public class Texture2D : Object { }

    public class GUISkin : Object { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
