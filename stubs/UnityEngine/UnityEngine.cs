// Stand-in for the Unity engine (UnityEngine): plain objects and components, and a list of the live scene objects; no engine runs.
using System.Collections;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString() => $"{name} ({GetType().FullName})";

        /// <summary>
        /// Unlike Unity, rotation is ignored and only a GameObject original can be copied; Unity
        /// also accepts a component and returns its clone.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = (original as GameObject).Copy(original.name + "(Clone)");
            copy.transform.position = position;
            return copy as T;
        }

        /// <summary>
        /// Removal happens at once here, where Unity destroys at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component component) { component.gameObject.components.Remove(component); }
            else { GameObject.liveObjects.Remove(obj as GameObject); }
        }
    }

    public class GameObject : Object
    {
        public static readonly List<GameObject> liveObjects = new();
        internal readonly List<Component> components = new();

        public GameObject() : this("") { }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            liveObjects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public static GameObject Find(string name) => liveObjects.Find(o => o.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unity runs Awake here for an active object; this stub runs nothing, so callers call
        /// Awake themselves.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Only this object's own components are searched; Unity also searches its children.
        /// </summary>
        public Component[] GetComponentsInChildren(Type type) => components.Where(type.IsInstanceOfType).ToArray();

        internal GameObject Copy(string name)
        {
            var copy = new GameObject(name);
            copy.components.Clear();
            copy.components.AddRange(components.Select(c => c.CopyTo(copy)));
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component { public Vector3 position; }

    public class MonoBehaviour : Component
    {
        // Runs the coroutine to its end at once; waits take no time.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext()) { }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Sprite : Object { }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => default;

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float w;

        public static Quaternion identity => new() { w = 1f };
    }
}
