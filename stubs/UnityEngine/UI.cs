// Stand-in for Unity's UI and event-system parts: plain components holding what they show, buttons and pointer events.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class RawImage : Behaviour
    {
        public Texture2D texture;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
        public Action onValueChanged;
    }

    public class Button : Behaviour
    {
        /// <summary>
        /// A plain Action, unlike Unity's Button.onClick event with AddListener and Invoke.
        /// </summary>
        public Action onClick;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
