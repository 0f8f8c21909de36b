// Stand-in for the Unity engine's UI and event system (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events): a plain replacement written from the callers in src/, with only the members
// src/ calls, plus the UI click that the host delivers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
            {
                call();
            }
        }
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

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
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

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        static bool clicking;

        private void Awake()
        {
            current = this;
        }

        /// <summary>
        /// True only while a UI click is being delivered; taps and drags on the game view are not
        /// over the UI.
        /// </summary>
        public bool IsPointerOverGameObject()
        {
            return clicking;
        }

        /// <summary>
        /// A UI click on one object: pointer down, up and click go to its handlers.
        /// </summary>
        public static void Click(GameObject target)
        {
            PointerEventData data = new PointerEventData();
            clicking = true;
            Engine.Guard(() =>
            {
                foreach (IPointerDownHandler h in target.components.OfType<IPointerDownHandler>().ToList())
                {
                    h.OnPointerDown(data);
                }
                foreach (IPointerUpHandler h in target.components.OfType<IPointerUpHandler>().ToList())
                {
                    h.OnPointerUp(data);
                }
                foreach (IPointerClickHandler h in target.components.OfType<IPointerClickHandler>().ToList())
                {
                    h.OnPointerClick(data);
                }
            });
            clicking = false;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Button : Behaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }

        // A copy starts with listeners of its own.
        internal override Component Copy()
        {
            Button copy = (Button)base.Copy();
            copy.onClick = new UnityEvent();
            return copy;
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
