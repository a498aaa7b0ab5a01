// A stand-in for the Unity engine, which cannot run here: only the members that src/, the example
// and the tests call, doing the engine's plain work.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
#pragma warning disable CS0660, CS0661
    /// <summary>Base of what the engine owns; a destroyed one compares equal to null.</summary>
    public class Object {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Copies a GameObject with its children and their components; a copied field that points
        /// inside the original points at the copy's own part.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object {
            var copies = new Dictionary<Object, Object>();
            var copy = Copy((GameObject)(Object)original, copies);
            copy.name += "(Clone)";
            foreach (var part in copies.Values) {
                for (var type = part.GetType(); type != typeof(Object); type = type.BaseType) {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                         BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (field.GetValue(part) is Object target && copies.TryGetValue(target, out var own)) {
                            field.SetValue(part, own);
                        }
                    }
                }
            }
            return (T)(Object)copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies) {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var component in original.components) {
                if (component is not Transform) {
                    var part = component.Clone();
                    copies[component] = part;
                    copy.components.Add(part);
                }
            }
            for (int i = 0; i < original.transform.childCount; i++) {
                Copy(original.transform.GetChild(i).gameObject, copies).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>Destroys a GameObject with its components and children.</summary>
        public static void Destroy(Object obj) {
            obj.destroyed = true;
            if (obj is GameObject gameObject) {
                GameObject.live.Remove(gameObject);
                gameObject.transform.SetParent(null, false);
                foreach (var component in gameObject.components) {
                    component.destroyed = true;
                }
                while (gameObject.transform.childCount > 0) {
                    Destroy(gameObject.transform.GetChild(0).gameObject);
                }
            }
        }

        /// <summary>Keeps a root GameObject, and so its children, when another scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }
}
