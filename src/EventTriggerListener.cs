using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click relay for item buttons: Get adds it to an object once, and a tap runs onClick.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public Action onClick;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick();
        }
    }
}
