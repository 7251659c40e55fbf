//stand-in for the Unity engine: objects, game objects and their components
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        //a copy of the object, its components and its children joins the scene
        public static T Instantiate<T>(T original) where T : Component
        {
            GameObject copy = Copy(original.gameObject);
            return (T)copy.components[original.gameObject.components.IndexOf(original)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
        {
            T copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components.Skip(1))
            {
                // MemberwiseClone is shallow, so a cloned component's fields still point at the
                // original's objects, where Unity remaps references inside the copied hierarchy to
                // the copies.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject).transform.parent = copy.transform;
            }
            return copy;
        }

        //the object leaves the scene at the end of the frame, or after the seconds given
        public static void Destroy(GameObject obj, float seconds = 0)
        {
            Engine.destroys.Add((obj, Time.time + seconds));
        }

        public static T[] FindObjectsOfType<T>()
        {
            return SceneManager.GetActiveScene().Objects().SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public List<Component> components = new List<Component>();

        //a new object joins the loaded scene, with its transform
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            SceneManager.GetActiveScene().roots.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake as soon as a component is added; nothing here ever calls Awake,
            // only Start on the next frame.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        //calls the method on each component that has it
        public void SendMessage(string method, object value = null)
        {
            foreach (Component component in components.ToList())
            {
                // A method that no component has is skipped silently, where Unity by default logs
                // an error for a message with no receiver.
                component.Call(method, value);
            }
        }

        public static GameObject Find(string name)
        {
            return SceneManager.GetActiveScene().Objects().FirstOrDefault(o => o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return SceneManager.GetActiveScene().Objects().Where(o => o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        //calls the method if this component has it, private ones too
        public void Call(string method, object value = null)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(this, info.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class MonoBehaviour : Component
    {
        public bool started;
        public List<IEnumerator> coroutines = new List<IEnumerator>();

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add(routine);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public List<Transform> children = new List<Transform>();
        Transform parentTransform;

        //a child leaves the scene's roots for its parent's children
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Unlike Unity, a null parent throws here rather than making the object a root,
                // and the old parent keeps the child in its children.
                SceneManager.GetActiveScene().roots.Remove(gameObject);
                parentTransform = value;
                value.children.Add(this);
            }
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }
}
