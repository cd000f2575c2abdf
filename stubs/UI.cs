// Stand-in for Unity's UI package (UnityEngine.UI), not Unity: Text, Image and Button with the
// members that the scripts use and the onClick listeners that the scenes wire.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; } = 14;
    }

    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
        [NoCopy] public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool IsInteractable() => interactable && enabled;

        public class ButtonClickedEvent
        {
            internal readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
        }
    }
}
