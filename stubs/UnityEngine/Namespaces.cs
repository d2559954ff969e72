// A plain stand-in for Unity, not the engine: UI controls, events, scenes and the audio mixer.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        Action<T> listeners;
        public void AddListener(Action<T> call) => listeners += call;
        public void Invoke(T value) => listeners?.Invoke(value);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class Image : Behaviour { }

    /// <summary>Stand-in's own base of Dropdown and Slider: raises onValueChanged when the value changes.</summary>
    public abstract class ValueControl<T> : Behaviour
    {
        T current;
        public UnityEvent<T> onValueChanged = new UnityEvent<T>();

        public T value
        {
            get => current;
            set { if (!EqualityComparer<T>.Default.Equals(current, value)) { current = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Dropdown : ValueControl<int> { }

    public class Slider : ValueControl<float> { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static Scene active;
        static string pending;

        /// <summary>Raised when a load takes effect, so that the host builds the scene's objects.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        /// <summary>Takes effect at the end of the frame, dropping every object of the old scene.</summary>
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine($"load scene: {sceneName}");
            pending = sceneName;
        }

        internal static void EndFrame()
        {
            if (pending == null) return;
            objects.Clear();
            active = new Scene { name = pending };
            pending = null;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            Console.WriteLine($"mixer {name}: {value}");
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
