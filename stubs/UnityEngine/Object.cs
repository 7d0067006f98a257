// Stand-in for Unity's object model: objects, game objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            return Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        static bool Gone(Object o)
        {
            return o is null || o.destroyed;
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // A component passed as original reaches Engine.Instantiate as null here. Unity would
            // clone the component's game object and return the copied component.
            return Engine.Instantiate(original as GameObject, position) as T;
        }

        /// <summary>
        /// Throws when given a component, since it casts to GameObject. Unity accepts components
        /// too.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Roots.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Engine.Wake(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.Active().FirstOrDefault(g => g.name == name);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // Adds parent positions only and ignores rotation and scale, which Unity's transform
            // applies.
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string n)
        {
            // Matches direct children by name only, unlike Unity, which also follows
            // slash-separated paths.
            return children.FirstOrDefault(c => c.name == n);
        }

        public void Rotate(Vector3 eulers)
        {
            // Adds without wrapping, unlike Unity, which keeps the angles between 0 and 360.
            eulerAngles += eulers;
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var world = position;
            if (parent is null)
            {
                Engine.Roots.Remove(gameObject);
            }
            else
            {
                parent.children.Remove(this);
            }
            parent = p;
            if (p is null)
            {
                Engine.Roots.Add(gameObject);
            }
            else
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
    }
}
