// A stand-in for the Unity engine's UI: only the members that src/, the example and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
    public class Button : MonoBehaviour {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A copy gets its own onClick; listeners added in code are not copied.</summary>
        internal override Component Clone() {
            var copy = (Button)base.Clone();
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }

        public class ButtonClickedEvent {
            readonly List<Action> calls = new List<Action>();
            public void AddListener(Action call) => calls.Add(call);
            public void Invoke() {
                foreach (var call in calls.ToArray()) {
                    call();
                }
            }
        }
    }

    public class Text : MonoBehaviour {
        public string text;
    }

    public class Image : MonoBehaviour { }
}
