// A stand-in for the Unity engine, not Unity: objects, components and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Copies a GameObject and its components into the scene as "NAME(Clone)".</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here; Unity also clones a single component with its
            // object.
            Transform place = (original as GameObject).transform;
            return Instantiate(original, place.position, place.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Host.Copy(original as GameObject, position, rotation);
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool inScene;
        public string tag = "Untagged";
        public Transform transform { get; }

        /// <summary>A new object joins the active scene, as in Unity.</summary>
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (scene)
            {
                Host.objects.Add(this);
                inScene = true;
            }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (inScene && activeInHierarchy && !Host.loading)
            {
                Host.Awake(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Switching an object on for the first time wakes its components.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (inScene && activeInHierarchy && !Host.loading)
            {
                components.ToList().ForEach(Host.Awake);
            }
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity also takes a path with slashes.
            return Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>The object itself first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (var child in transform.children.Where(c => c.gameObject.activeInHierarchy))
            {
                found = child.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        public virtual bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the named method after that many seconds of game time; 0 is the next frame.</summary>
        public void Invoke(string methodName, float time)
        {
            Host.Later(time, () => Host.Send(this, methodName));
        }

        /// <summary>Runs to the first yield now, then resumes after each WaitForSeconds, or next frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Resume(routine);
        }
    }

    /// <summary>World position and rotation, and a parent link; children do not follow their parent.</summary>
    public class Transform : Component
    {
        Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// The same as rotation here; in Unity it is relative to the parent.
        /// </summary>
        public Quaternion localRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Transform parent
        {
            get { return up; }
            set
            {
                up = value;
                value.children.Add(this);
            }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            Vector3 arm = turn * new Vector3(position.x - point.x, position.y - point.y, position.z - point.z);
            position = point + arm;
            rotation = turn * rotation;
        }
    }
}
