// A stand-in for the Unity engine: only the members that src/, the example and the tests call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class GameObject : Object {
        /// <summary>Every object not yet destroyed, in the order they were made.</summary>
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Unlike Unity, which runs a MonoBehaviour's Awake as soon as it is added to an active
        /// object, this stub runs no message here. Awake and Start wait for
        /// SceneManager.LoadPending.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component {
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>The stand-in has no positions, so worldPositionStays changes nothing.</summary>
        public void SetParent(Transform parent, bool worldPositionStays) {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }
    }

    public class Animator : Component {
        /// <summary>The state last played.</summary>
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Component {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// In this stub isPlaying never turns false again once Play is called. In Unity it turns
        /// false when Stop is called or a clip that doesn't loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    /// <summary>A blank placeholder: a clip with a name and no sound.</summary>
    public class AudioClip : Object { }

    /// <summary>Saved progress, kept in memory.</summary>
    public static class PlayerPrefs {
        static readonly Dictionary<string, int> saved = new Dictionary<string, int>();
        public static int GetInt(string key) => saved.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute { }
}
