// A plain stand-in for Unity, not the engine: scene objects, components and the player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            SceneManager.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();

        /// <summary>Copies a GameObject and its components into the scene as "name(Clone)".</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = ((GameObject)(Object)original).Copy();
            copy.transform.position = position;
            return (T)(Object)copy;
        }

        /// <summary>The object leaves the scene at the end of the frame.</summary>
        public static void Destroy(Object obj) => PlayerLoop.destroyed.Add((GameObject)obj);

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene) SceneManager.objects.Add(this);
        }

        /// <summary>Host only, not Unity's: an object kept out of the scene, as a prefab asset is.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method of that name, private ones too, on each script of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList()) script.Call(methodName, value);
        }

        internal GameObject Copy()
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
            copy.components.Clear();
            foreach (var component in components)
            {
                var clone = (Component)component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                if (clone is Transform transform) copy.transform = transform;
                if (clone is MonoBehaviour script) script.started = false;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        internal void Call(string method, object value = null)
        {
            var found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found == null) return;
            try
            {
                found.Invoke(this, found.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"exception in {GetType().Name}.{method}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
    }

    /// <summary>
    /// Host only, not Unity's: one frame calls Start once on each script new to the scene, then
    /// FixedUpdate and Update on the enabled scripts of active objects; destroys, key changes and a
    /// scene load take effect at its end, and the scripts the load brings start there.
    /// </summary>
    public static class PlayerLoop
    {
        internal static List<GameObject> destroyed = new List<GameObject>();

        public static void Frame()
        {
            StartNew();
            foreach (var method in new[] { "FixedUpdate", "Update" })
                foreach (var script in Live().Where(s => s.started))
                    if (script.gameObject.activeSelf && script.enabled) script.Call(method);
            SceneManager.objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            Input.EndFrame();
            SceneManager.EndFrame();
            StartNew();
        }

        static List<MonoBehaviour> Live() => Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled).ToList();

        static void StartNew()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Live().Where(s => !s.started).ToList()).Count > 0)
                foreach (var script in fresh)
                {
                    script.started = true;
                    script.Call("Start");
                }
        }
    }
}
