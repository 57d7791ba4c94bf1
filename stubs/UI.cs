/*
 * Stand-in for Unity's UI, events and event-system types: the images, texts and buttons hold what
 * they show, UnityEvent calls its listeners, and the handler interfaces are what the player's input
 * calls.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;

        /// <summary>
        /// Does nothing in this stub, whereas Unity's Image resizes its RectTransform to the
        /// sprite's pixel size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Only the interactable flag is checked here, whereas Unity's Button also ignores
            // clicks that are not the left button or that reach an inactive or disabled button.
            if (interactable)
                onClick.Invoke();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
                call();
        }

        // A listener on an object inside a copied tree calls the copy.
        internal UnityEvent Copy(Dictionary<Object, Object> map)
        {
            var copy = new UnityEvent();
            foreach (UnityAction call in listeners)
            {
                Object target = call.Target as Object;
                copy.AddListener(!ReferenceEquals(target, null) && map.ContainsKey(target)
                    ? (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), map[target], call.Method)
                    : call);
            }
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
