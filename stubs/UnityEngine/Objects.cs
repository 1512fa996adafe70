// Stand-in for Unity's object model (Object, GameObject, Component, Transform, MonoBehaviour and
// coroutines): a plain stand-in, not Unity; it holds what the game's scripts call, and EngineHost
// sends their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object, and each component of a destroyed
    /// GameObject, compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;

        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;

        /// <summary>
        /// Copies the whole GameObject with its children and components, field values included;
        /// references inside the copy point into the copy. The copy joins the current scene.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = source.CloneTree(map);
            foreach (object o in map.Values)
            {
                EngineHost.Remap(o, map);
            }
            copy.transform.parent = null;
            copy.prefab = false;
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (GameObject node in copy.Subtree())
            {
                EngineHost.objects.Add(node);
            }
            EngineHost.Activated(copy);
            return (T)map[original];
        }

        internal Object Shell()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }

        /// <summary>
        /// Destroys the object after t seconds of game time, at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            EngineHost.destroys.Add(((GameObject)obj, Time.time + t));
        }

        /// <summary>
        /// Keeps the object when another scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool kept;

        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// The new object joins the current scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            transform.rotation = Quaternion.identity;
            EngineHost.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool live => !destroyed && !Root.prefab;

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
            {
                foreach (GameObject node in child.gameObject.Subtree())
                {
                    yield return node;
                }
            }
        }

        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            var copy = (GameObject)Shell();
            map[this] = copy;
            foreach (Component c in components)
            {
                map[c] = c.Shell();
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CloneTree(map);
            }
            return copy;
        }

        public T AddComponent<T>() where T : Component
        {
            foreach (RequireComponent r in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (components.All(c => !r.type.IsInstanceOfType(c)))
                {
                    Add(r.type);
                }
            }
            return (T)Add(typeof(T));
        }

        Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour behaviour && activeInHierarchy)
            {
                EngineHost.Enable(behaviour);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// The object itself first, then its active children.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            foreach (GameObject node in Subtree())
            {
                if (node == this || node.activeInHierarchy)
                {
                    T c = node.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return default;
        }

        public T GetComponentInParent<T>()
        {
            T c = GetComponent<T>();
            return c != null || transform.parent == null ? c : transform.parent.gameObject.GetComponentInParent<T>();
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            List<GameObject> wasActive = Subtree().Where(n => n.activeInHierarchy).ToList();
            activeSelf = value;
            if (value)
            {
                EngineHost.Activated(this);
            }
            else
            {
                wasActive.ForEach(EngineHost.Deactivated);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineHost.activeObjects.FirstOrDefault(o => o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    /// <summary>
    /// Children follow their parent: a child's world position is its parent's plus its own local
    /// offset. Rotation is the object's own.
    /// </summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Vector3 localPosition;

        public Transform parent { get; internal set; }
        public Quaternion rotation { get; set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 right => rotation * Vector3.right;

        /// <summary>
        /// The world position stays as it is.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine at once up to its first yield, then resumes it each frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            EngineHost.Resume(c);
            if (!c.done)
            {
                EngineHost.coroutines.Add(c);
            }
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal int frame;
        internal float resumeAt;
    }

    public class YieldInstruction
    {
    }

    /// <summary>
    /// Waits scaled game time: nothing waits out while Time.timeScale is 0.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
