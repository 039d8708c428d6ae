// Stand-in for the Unity engine's UI, events, pointer handlers and TextMesh Pro texts.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }

        internal UnityEvent Copy()
        {
            var copy = new UnityEvent();
            copy.listeners.AddRange(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// This is a plain field. Unity's Slider clamps value to its min and max (0 to 1 by
        /// default), but this stub keeps any number.
        /// </summary>
        public float value;
    }
}

namespace UnityEngine.Networking
{
    /// <summary>The scripts import this namespace; the requests they make go through WWW.</summary>
    public static class NetworkingNamespace { }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
    }
}
