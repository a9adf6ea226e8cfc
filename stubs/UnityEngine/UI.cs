// Stand-in for Unity's engine (not the real engine): UnityEngine.UI (Text, Button, GridLayoutGroup).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public bool interactable { get; set; } = true;
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 spacing { get; set; }
    }
}
