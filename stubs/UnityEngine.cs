// A plain stand-in for the Unity engine, not the engine itself: only the members that the scripts
// in src/ call, and those by which example/ plays the engine's part, under Unity's own names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Vector2
    {
        public float x, y;
        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public class Transform { public Vector3 position; }

    public class Object
    {
        // Finds the first live, active object of the active scene only.
        public static T FindObjectOfType<T>() where T : Object =>
            SceneManager.GetActiveScene().roots.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            SceneManager.GetActiveScene().roots.Add(this);
        }

        public GameObject gameObject => this;
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // This stand-in has no child objects: a label sits on its button's own object.
        public T GetComponentInChildren<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the method of that name, private ones included, on every component that has one.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components)
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(component, value == null ? null : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
    }

    public class MonoBehaviour : Component { public bool enabled = true; }

    public class Collider2D : Component { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time { public static float timeScale = 1f; }

    public enum KeyCode { RightArrow, LeftArrow, UpArrow, DownArrow }

    public static class Input
    {
        // The key the host holds down for this frame, if any.
        public static KeyCode? keyDown;
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public class Scene
    {
        public string name;
        public int buildIndex;
        internal List<GameObject> roots = new List<GameObject>();
        public GameObject[] GetRootGameObjects() => roots.ToArray();
    }

    public static class SceneManager
    {
        // The build settings: scene names in build order, set by the host.
        public static string[] scenesInBuild = new string[0];
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        static Scene active = new Scene();

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(scenesInBuild, sceneName));

        // The old scene's objects are dropped; the host builds the new scene's in sceneLoaded.
        public static void LoadScene(int sceneBuildIndex)
        {
            active = new Scene { name = scenesInBuild[sceneBuildIndex], buildIndex = sceneBuildIndex };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
