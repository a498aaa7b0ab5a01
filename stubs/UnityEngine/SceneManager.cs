// A stand-in for the Unity engine's scene loading: only the members that src/, the example and the
// tests call.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>The scene asked for; as in the engine, it loads once the current click is over.</summary>
        public static string pending { get; private set; }

        public static void LoadScene(string sceneName) => pending = sceneName;

        /// <summary>
        /// The engine's part of a load: destroys the old scene's objects but those kept by
        /// DontDestroyOnLoad, lets the host build the new scene's objects, then gives each
        /// MonoBehaviour in it Awake, then Start. False when no scene was asked for.
        /// </summary>
        public static bool LoadPending(Action<string> build) {
            var sceneName = pending;
            if (sceneName == null) {
                return false;
            }
            pending = null;
            foreach (var old in GameObject.live.ToArray()) {
                if (!old.kept && !old.destroyed && old.transform.parent is null) {
                    Object.Destroy(old);
                }
            }
            int first = GameObject.live.Count;
            build(sceneName);
            var behaviours = GameObject.live.Skip(first).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var message in new[] { "Awake", "Start" }) {
                foreach (var behaviour in behaviours.Where(b => !b.destroyed)) {
                    behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        ?.Invoke(behaviour, null);
                }
            }
            return true;
        }
    }
}
