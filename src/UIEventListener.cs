/*
 * Relays EventSystem pointer and drag callbacks to public delegate fields, each called with this
 * listener's GameObject and the event data. Get returns the existing component or adds one, so
 * repeated calls on the same object share one listener. A callback whose field is null is ignored.
 * The fields are plain delegates, so assigning with = replaces any earlier handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIEventListener : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IDropHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// There is one delegate per interface callback: assign with = for a single handler, or use +=
    /// to chain several.
    /// </summary>
    public System.Action<GameObject, PointerEventData> onClick;
    public System.Action<GameObject, PointerEventData> onDown;
    public System.Action<GameObject, PointerEventData> onEnter;
    public System.Action<GameObject, PointerEventData> onExit;
    public System.Action<GameObject, PointerEventData> onUp;
    public System.Action<GameObject, PointerEventData> onDrag;
    public System.Action<GameObject, PointerEventData> onDrop;
    public System.Action<GameObject, PointerEventData> onBeginDrag;//开始拖动
    public System.Action<GameObject, PointerEventData> onEndDrag;//结束拖动

    /// <summary>
    /// GetComponent returns null when the component is absent, so AddComponent runs at most once
    /// per GameObject; MainUI uses this to attach onDown to its arrow buttons.
    /// </summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    /// <summary>
    /// Drop is raised on the object under the pointer when a drag ends, so the GameObject passed is
    /// the drop target, not the dragged object.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        if (onDrop != null)
            onDrop(this.gameObject, eventData);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
            onClick(this.gameObject, eventData);
    }

    /// <summary>
    /// Fires on press, before any click; onClick fires only after press and release on the same
    /// object.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
            onDown(this.gameObject, eventData);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null)
            onEnter(this.gameObject, eventData);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null)
            onExit(this.gameObject, eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
            onUp(this.gameObject, eventData);
    }


    /// <summary>
    /// OnDrag repeats on each pointer move while dragging, and the begin and end drag callbacks
    /// fire once each around it.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
            onDrag(this.gameObject, eventData);
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null)
            onBeginDrag(this.gameObject, eventData);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null)
            onEndDrag(this.gameObject, eventData);
    }


}
